using NMSGSV;
using UnityEngine;

#if UNITY_IPHONE && UNITY_EDITOR

//아이폰이나 에디터에서 exception 발생을 막기위해 빈 클래스를 만들어주자.
public class SecurityInt
{
	public SecurityInt (int baseValue = 0) { }
	~SecurityInt() { }
	public int v { get { return 0; }
	               set {;} }
	public void Set(int value) {;}
	public bool Add(int value)
	{return true;}
	public bool Subtract(int value)
	{return true;}

	public static bool operator >  (SecurityInt l, SecurityInt r)
	{
		return false;
	}
	
	public static bool operator <  (SecurityInt l, SecurityInt r)
	{
		return false;
	}
	
	public static bool operator >= (SecurityInt l, SecurityInt r)
	{
		return false;
	}
	
	public static bool operator <= (SecurityInt l, SecurityInt r)
	{
		return false;
	}
	
	public static implicit operator int(SecurityInt si)
	{
		return 0;
	}	
}

#else

public class SecurityInt
{
	private long valueIndex;

	public SecurityInt(int baseValue = 0)
	{
		valueIndex = CSecureVar.ctsvar(3);
		CSecureVar.setnvl(valueIndex, baseValue);
	}

	~SecurityInt()
	{
		CSecureVar.rlsvar(valueIndex);
	}

	public int v
	{
		get { return (int)CSecureVar.getnvl(valueIndex); }
		set { CSecureVar.setnvl(valueIndex, value); }
	}

	public void Set(int value)
	{
		CSecureVar.setnvl(valueIndex, value);
	}

	public bool Add(int value)
	{
		return CSecureVar.nvlad(valueIndex, value);
	}

	public bool Subtract(int value)
	{
		return CSecureVar.nvlsu(valueIndex, value);
	}
	
	// A plain value assigned to the field becomes a new variable holding it.
	public static implicit operator SecurityInt(int value)
	{
		return new SecurityInt(value);
	}

	public static implicit operator int(SecurityInt si)
	{
		return si.v;
	}
	
	public static bool operator >  (SecurityInt l, SecurityInt r)
	{
		return l.v > r.v;
	}
	
	public static bool operator <  (SecurityInt l, SecurityInt r)
	{
		return l.v < r.v;
	}
	
	public static bool operator >= (SecurityInt l, SecurityInt r)
	{
		return l.v >= r.v;
	}
	
	public static bool operator <= (SecurityInt l, SecurityInt r)
	{
		return l.v <= r.v;
	}
}

#endif
