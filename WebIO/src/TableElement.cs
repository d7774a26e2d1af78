/// <summary>
/// Serialize passes each field by ref with its column name to a TableElementSerializer, which fills
/// it.
/// </summary>
public interface TableElement
{
	void Serialize(TableElementSerializer helper);
} ;


public interface TableElementSerializer
{
	void Bind( ref string outval, string columnName );
	void Bind( ref int    outval, string columnName );
	void Bind( ref long    outval, string columnName );
	void Bind( ref float  outval, string columnName, bool load = false );
};
