/*
 * Lists the kinds of value a term can hold, from text to objects.
 */
namespace I2.Loc
{
	public enum eTermType
	{
		Text,
		Font,
		Texture,
		AudioClip,
		GameObject,
		UIAtlas,
		UIFont,
		TK2dFont,
		TK2dCollection,
		Object
	}
}
