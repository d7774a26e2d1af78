public partial class AvatarManager
{
	// 파츠 수 (AVATAR_PARTS) 와 아틀라스 수 (partCollections)
	public const int partCount = 8;
	public const int collectionCount = 4;
}
