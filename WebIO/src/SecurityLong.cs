using NMSGSV;
using UnityEngine;

#if UNITY_IPHONE && UNITY_EDITOR

//아이폰이나 에디터에서 exception 발생을 막기위해 빈 클래스를 만들어주자.
public class SecurityLong
{
public SecurityLong (long baseValue = 0) { }
	~SecurityLong() { }
	public long v { get { return 0; }
	              set {;} }
	public void Set(long value) {;}
	public bool Add(long value) {
		return true;
	}
	public bool Subtract(long value)
	{
		return true;
	}

	public static implicit operator long(SecurityLong si)
	{
		return si.v;
	}	
}

#else

public class SecurityLong
{
	private long valueIndex;

	public SecurityLong(long baseValue = 0)
	{
		valueIndex = CSecureVar.ctsvar(5);
		CSecureVar.setnvl(valueIndex, baseValue);
	}

	~SecurityLong()
	{
		CSecureVar.rlsvar(valueIndex);
	}

	public long v
	{
		get { return CSecureVar.getnvl(valueIndex); }
		set { CSecureVar.setnvl(valueIndex, value); }
	}

	public void Set(long value)
	{
		CSecureVar.setnvl(valueIndex, value);
	}

	public bool Add(long value)
	{
		return CSecureVar.nvlad(valueIndex, value);
	}

	public bool Subtract(long value)
	{
		return CSecureVar.nvlsu(valueIndex, value);
	}

	// A plain value assigned to the field becomes a new variable holding it.
	public static implicit operator SecurityLong(long value)
	{
		return new SecurityLong(value);
	}

	public static implicit operator long(SecurityLong si)
	{
		return si.v;
	}	
}

#endif
