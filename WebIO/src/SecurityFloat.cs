using UnityEngine;
using NMSGSV;

#if UNITY_IPHONE && UNITY_EDITOR

//아이폰이나 에디터에서 exception 발생을 막기위해 빈 클래스를 만들어주자.
public class SecurityFloat
{
public SecurityFloat (float baseValue = 0) { }
	~SecurityFloat() { }
	public float v { get { return 0; }
	                set {;} }
	public void Set(float value) {;}
	public bool Add(float value) {
		return true;
	}
	public bool Subtract(float value)
	{
		return true;
	}
	public static implicit operator float(SecurityFloat si)
	{
		return si.v;
	}	
}

#else

public class SecurityFloat
{
    private long valueIndex;

    public SecurityFloat(float baseValue = 0f)
    {
        valueIndex = CSecureVar.ctsvar(6);
        CSecureVar.setfvl(valueIndex, baseValue);
    }

    ~SecurityFloat()
    {
        CSecureVar.rlsvar(valueIndex);
    }

    public float v
    {
        get { return CSecureVar.getfvl(valueIndex); }
        set { CSecureVar.setfvl(valueIndex, value); }
    }

    public void Set(float value)
    {
        CSecureVar.setfvl(valueIndex, value);
    }

    public bool Add(float value)
    {
        return CSecureVar.fvlad(valueIndex, value);
    }

    public bool Subtract(float value)
    {
        return CSecureVar.fvlsu(valueIndex, value);
    }

    // A plain value assigned to the field becomes a new variable holding it.
    public static implicit operator SecurityFloat(float value)
    {
        return new SecurityFloat(value);
    }

    public static implicit operator float(SecurityFloat f)
    {        
        return f.v;
    }
}

#endif
