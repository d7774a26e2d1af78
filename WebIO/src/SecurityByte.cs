using UnityEngine;
using NMSGSV;

#if UNITY_IPHONE && UNITY_EDITOR

//아이폰이나 에디터에서 exception 발생을 막기위해 빈 클래스를 만들어주자.
public class SecurityByte
{
    public SecurityByte (byte baseValue = 0) { }
    ~SecurityByte() { }
    public byte v { get { return 0; }
                    set {;} }
    public void Set(byte value) {;}
    public bool Add(byte value) {
        return true;
    }
    public bool Subtract(byte value)
    {
        return true;
    }

    public static implicit operator byte(SecurityByte si)
    {
        return si.v;
    }   
}

#else

public class SecurityByte
{
	private long valueIndex;

	public SecurityByte(byte baseValue = 0)
	{
		valueIndex = CSecureVar.ctsvar(1);
		CSecureVar.setnvl(valueIndex, baseValue);
	}

	~SecurityByte()
	{
		CSecureVar.rlsvar(valueIndex);
	}

	public byte v
	{
		get { return (byte)CSecureVar.getnvl(valueIndex); }
		set { CSecureVar.setnvl(valueIndex, value);  }
	}

	public void Set(byte value)
	{
		CSecureVar.setnvl(valueIndex, value);
	}

	public bool Add(byte value)
	{
		return CSecureVar.nvlad(valueIndex, value);
	}

	public bool Subtract(byte value)
	{
		return CSecureVar.nvlsu(valueIndex, value);
	}

	// A plain value assigned to the field becomes a new variable holding it.
	public static implicit operator SecurityByte(byte value)
	{
		return new SecurityByte(value);
	}

	public static implicit operator byte(SecurityByte si)
	{
		return si.v;
	}	
}

#endif
