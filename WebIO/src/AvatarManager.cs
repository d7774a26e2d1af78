/*
 * Holds 2D avatar animations keyed by clip name and reads and writes them as a versioned binary
 * file. Each clip is a list of frames, and each frame has eight part slots that carry sprite
 * paths, position, angle, part and render order. ReloadData clears the map and rebuilds it from
 * the asset loaded through Resource.Load, upgrading older layouts (fewer slots, no baseSpriteId,
 * no per-slot render order) into eight slots. SaveData writes the newest layout under fileVersion,
 * and the clip methods keep each map key equal to its clip's clipName.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public partial class AvatarManager
{
	//아바타 그림이 들어있는 아틀라스의 경로
	public static string[] partCollections = {
		"Graphic/2DAtlas/Singlemode_Character_New/Singlemode_Character_New",               // body , uniform
		"Graphic/2DAtlas/Singlemode_Character_Shader_New/Singlemode_Character_Shader_New", // rim light for 3d toon effect.
		"Graphic/2DAtlas/Singlemode_Character_Head/Singlemode_Character_Head",             // face socks
		"Graphic/2DAtlas/Singlemode_Character_Weapon/Singlemode_Character_Weapon",          // weapon
	};
	
	/// <summary>
	/// Filled by ReloadData and the clip methods; Dictionary.Add throws if a file or caller adds a
	/// clip name twice.
	/// </summary>
	public Dictionary<string, AvatarAnimation> avatarAnimationMap = new Dictionary<string, AvatarAnimation>();
	public string avatarBinaryFilePath = "AvatarData/avatardata";
	/// <summary>
	/// Written first by SaveData, which writes only the layout the version-6 branch of ReloadData
	/// reads, so the writer and that branch must change together.
	/// </summary>
	private int fileVersion = 6;	// 파일 저장 버전
	
	/// <summary>
	/// The enum values double as the default slot index and default render order that AvatarData's
	/// constructor gives each slot.
	/// </summary>
	public enum AVATAR_PARTS {				// 우선순위가 낮은 것 부터 적어줄 것
		SHADOW = 0,
		BODY,							// z 올리지 말 것
		UNIFORM_UPPER_SOCKS,			// z 올리지 말 것
		RIM_LIGHT,
		UNIFORM_LOWER,					// z 올리지 말 것
		FACE,
		WEAPON1,						// z 올리지 말 것
		WEAPON2,						// z 올리지 말 것
	}
	
	/// <summary>
	/// As a struct, assigning an element copies every field; with only strings, numbers, a Vector3
	/// and an enum inside, CopyFrame and CopyClip get frames that do not share state with the
	/// source.
	/// </summary>
	public struct AvatarImageInfo
    {
		public string		imgageDataPath;		// 그림파일 정보 저장				// 이미지를 사용안하면
		public string		collectionDataPath; // 아틀라스 파일 정보				// 비워둘것
		public string 		spriteName;			// 스프라이트의 정보				// 비워둘것
		public string		baseSpriteName;		// 이전 단계의 스프라이트 이름		
		public int 			baseSpriteId;		// 이전 단계의 스프라이트 아이디		
		public Vector3		position;			// 스프라이트 위치
		public float		angle;				// 회전각							// 이미지를 사용하면
		public AVATAR_PARTS	parts;				// 파츠 정보						// 비워둘것
		public int			renderOrder;		// 그리는 순서
    }
	
	/// <summary>
	/// One animation frame with eight slots, each starting as its own part at its own render order.
	/// </summary>
	public class AvatarData
	{
		public AvatarImageInfo [] avatarImageInfos = new AvatarImageInfo[8];
		
		public AvatarData()
		{
			// Strings start empty rather than null because SaveData passes each one to
			// BinaryWriter.Write, which rejects null strings; baseSpriteId -1 is kept for files
			// that never store it.
			for(int i = 0; i < 8; ++i)
			{
				avatarImageInfos[i].imgageDataPath = string.Empty;
				avatarImageInfos[i].collectionDataPath = string.Empty;
		        avatarImageInfos[i].spriteName = string.Empty;
				avatarImageInfos[i].baseSpriteName = string.Empty;
				avatarImageInfos[i].baseSpriteId = -1;
		        avatarImageInfos[i].position = new Vector3(0, 0, 0);
		        avatarImageInfos[i].angle = 0;
		        avatarImageInfos[i].parts = (AVATAR_PARTS)i;
				avatarImageInfos[i].renderOrder = i;
			}
		}
		
		/// <summary>
		/// Moves one part to a new draw order and shifts the parts in between by one, so the orders
		/// stay a permutation. For example, moving the part at order 5 to order 2 turns orders 2, 3
		/// and 4 into 3, 4 and 5. Calls with an index outside 0..7 or an order outside 0..7 are
		/// ignored.
		/// </summary>
		public void ChangeRenderOrder(int curIndex, int newOrder)
		{
			if(curIndex < 0 || curIndex >= 8 || newOrder < 0 || newOrder >= 8)
			{
				return;
			}
			
			if(newOrder < avatarImageInfos[curIndex].renderOrder)
			{
				for(int i = 0; i < 8; ++i)
				{
					if(avatarImageInfos[i].renderOrder < avatarImageInfos[curIndex].renderOrder && avatarImageInfos[i].renderOrder >= newOrder)
					{
						++avatarImageInfos[i].renderOrder;
					}
				}
			}
			else if(newOrder > avatarImageInfos[curIndex].renderOrder)
			{
				for(int i = 0; i < 8; ++i)
				{
					if(avatarImageInfos[i].renderOrder > avatarImageInfos[curIndex].renderOrder && avatarImageInfos[i].renderOrder <= newOrder)
					{
						--avatarImageInfos[i].renderOrder;
					}
				}
			}
			
			// Set last because the loops compare against the part's old order; the moved part is
			// never shifted itself, since its own order is neither strictly below nor strictly
			// above itself.
			avatarImageInfos[curIndex].renderOrder = newOrder;
		}
		
		/// <summary>
		/// Returns the slot drawn at the given order, e.g. if slot 5 has renderOrder 2 then
		/// GetRenderOrderIndex(2) is 5; when no slot matches it returns 0, the same as a match on
		/// slot 0.
		/// </summary>
		public int GetRenderOrderIndex(int order)
		{
			int ret = 0;
			for(int i = 0; i < 8; ++i)
			{
				if(avatarImageInfos[i].renderOrder == order)
				{
					ret = i;
					break;
				}
			}
			return ret;
		}
	};
	
	/// <summary>
	/// frameTime is multiplied by the frame count in GetAnimationTime; AddClip starts new clips at
	/// 1 with looping on and no frames.
	/// </summary>
	public class AvatarAnimation
	{
		public string 		clipName;
		public float		frameTime;				// 해당 클립의 초당 프레임 수
		public bool			loop;
		public Vector2		anchorPoint;			// 좌우 상하 기준선
		public List<AvatarData>	avatarData = new List<AvatarData>();
		
		public void AddFrame()
		{
			AvatarData dummyAvatarData = new AvatarData();
			avatarData.Add(dummyAvatarData);
		}
		
		/// <summary>
		/// Remove compares by reference, so it drops the first list entry that is this very
		/// instance.
		/// </summary>
		public void DeleteFrame(int index)
		{
			if(index >= 0 && index < avatarData.Count)
			{
				AvatarData dummyAvatarData = avatarData[index];
				avatarData.Remove(dummyAvatarData);
			}
		}
		
		/// <summary>
		/// Appends the copy at the end of the clip, e.g. frames A,B,C copying index 0 gives
		/// A,B,C,A'.
		/// </summary>
		public void CopyFrame(int index)
		{
			if(index >= 0 && index < avatarData.Count)
			{
				AvatarData copiedAvatarData = new AvatarData();
				AvatarData srcAvatarData = avatarData[index];
				for(int i = 0; i < 8; ++i)
				{
					copiedAvatarData.avatarImageInfos[i] = srcAvatarData.avatarImageInfos[i];					
				}
				avatarData.Add(copiedAvatarData);
			}
		}
		
		/// <summary>
		/// Inserts the copy right after its source, e.g. A,B,C copying index 0 gives A,A',B,C; for
		/// the last index, index+1 equals Count and Insert appends.
		/// </summary>
		public void CopyFrame2(int index)
		{
			if(index >= 0 && index < avatarData.Count)
			{
				AvatarData copiedAvatarData = new AvatarData();
				AvatarData srcAvatarData = avatarData[index];
				for(int i = 0; i < 8; ++i)
				{
					copiedAvatarData.avatarImageInfos[i] = srcAvatarData.avatarImageInfos[i];					
				}
				avatarData.Insert(index+1, copiedAvatarData);
			}
		}
	};
	
	public void ReloadData()
	{
		avatarAnimationMap.Clear();
		
		FileStream fileStream = null;
		MemoryStream memoryStream = null;
		BinaryReader binaryReader = null;
		
		TextAsset asset = (TextAsset)Resource.Load<TextAsset>(avatarBinaryFilePath);
		memoryStream = new MemoryStream(asset.bytes);
		binaryReader = new BinaryReader(memoryStream);

		// The header is the layout version followed by the number of clips.
		int version = binaryReader.ReadInt32();
		int animationNum = binaryReader.ReadInt32();
        // Only versions 3 and 4 fill this per clip; the six values become the render orders of
        // slots 0..5 for every frame of that clip.
        int[] originRenderOrder = new int[8];	// 파일버젼 4까지 renderOrder가 없었음
		for(int i = 0; i < animationNum; ++i)
		{
			AvatarAnimation animation = new AvatarAnimation();
			animation.clipName = binaryReader.ReadString();
			animation.frameTime = binaryReader.ReadSingle();
			animation.loop = binaryReader.ReadBoolean();
			animation.anchorPoint.x = binaryReader.ReadSingle();
			animation.anchorPoint.y = binaryReader.ReadSingle();
			
			// In these versions six per-clip ints follow the anchor point, before the frame count.
			if(version >= 3 && version < 5)		// 파일버젼 4까지는 writingOrder를 VECTOR3로 사용되었음
			{
				for(int k = 0; k < 6; ++k)
				{
					originRenderOrder[k] = (int)binaryReader.ReadInt32();
				}
			}

            int dataNum = binaryReader.ReadInt32();
			for(int j = 0; j < dataNum; ++j)
			{
				AvatarData avatarData = new AvatarData();
				
				// Versions 0 and 1 store five slots with no baseSpriteId or render order; k=0,1,2
				// map to slots 0,1,2 and k=3,4 map to slots 4,5, so slot 3 and slots 6 and 7 keep
				// constructor defaults.
				if(version < 2)
				{
					for(int k = 0; k < 5; ++k)
					{
						int idx = k;
						if(idx >= 3)
						{
							++idx;
						}
						
						avatarData.avatarImageInfos[idx].imgageDataPath = binaryReader.ReadString();
						avatarData.avatarImageInfos[idx].collectionDataPath = binaryReader.ReadString();
						avatarData.avatarImageInfos[idx].spriteName = binaryReader.ReadString();
		        		avatarData.avatarImageInfos[idx].baseSpriteName = binaryReader.ReadString();
		        		avatarData.avatarImageInfos[idx].position.x = (float)binaryReader.ReadSingle();
		        		avatarData.avatarImageInfos[idx].position.y = (float)binaryReader.ReadSingle();
		        		avatarData.avatarImageInfos[idx].position.z = (float)binaryReader.ReadSingle();
		        		avatarData.avatarImageInfos[idx].angle = (float)binaryReader.ReadSingle();
		        		avatarData.avatarImageInfos[idx].parts = (AVATAR_PARTS)binaryReader.ReadInt32();
					}
				}
				else if(version <= 5)	// 버젼6 부터 아틀라스 분리 변경됨.
				{
					// Versions 2 to 5 store six slots, so slots 6 and 7 keep constructor defaults;
					// baseSpriteId is read only from version 4 on and otherwise stays -1.
					for(int k = 0; k < 6;++k)
					{
						avatarData.avatarImageInfos[k].imgageDataPath = binaryReader.ReadString();
						avatarData.avatarImageInfos[k].collectionDataPath = binaryReader.ReadString();
						avatarData.avatarImageInfos[k].spriteName = binaryReader.ReadString();
						avatarData.avatarImageInfos[k].baseSpriteName = binaryReader.ReadString();
						if(version >= 4)	// 파일버젼 4부터 baseSpriteId 기록됨
						{
							avatarData.avatarImageInfos[k].baseSpriteId = (int)binaryReader.ReadInt32();
						}
						avatarData.avatarImageInfos[k].position.x = (float)binaryReader.ReadSingle();
						avatarData.avatarImageInfos[k].position.y = (float)binaryReader.ReadSingle();
						avatarData.avatarImageInfos[k].position.z = (float)binaryReader.ReadSingle();
						avatarData.avatarImageInfos[k].angle = (float)binaryReader.ReadSingle();
						avatarData.avatarImageInfos[k].parts = (AVATAR_PARTS)binaryReader.ReadInt32();
						if(version >= 5)	// 파일버젼 5부터 renderOrder 기록됨
						{
							avatarData.avatarImageInfos[k].renderOrder = (int)binaryReader.ReadInt32();	
						}
						else
						{
							// 이전 버젼의 renderOrder 값으로 셋팅
							avatarData.avatarImageInfos[k].renderOrder = originRenderOrder[k];
						}
					}
				}
				else if(version <= 6)
				{
					// Version 6 reads exactly the per-slot layout SaveData writes: four strings,
					// baseSpriteId, position x/y/z, angle, part and render order.
					for(int k = 0; k < 8;++k)
					{
						avatarData.avatarImageInfos[k].imgageDataPath = binaryReader.ReadString();
						avatarData.avatarImageInfos[k].collectionDataPath = binaryReader.ReadString();
						avatarData.avatarImageInfos[k].spriteName = binaryReader.ReadString();
						avatarData.avatarImageInfos[k].baseSpriteName = binaryReader.ReadString();
						avatarData.avatarImageInfos[k].baseSpriteId = (int)binaryReader.ReadInt32();
						avatarData.avatarImageInfos[k].position.x = (float)binaryReader.ReadSingle();
						avatarData.avatarImageInfos[k].position.y = (float)binaryReader.ReadSingle();
						avatarData.avatarImageInfos[k].position.z = (float)binaryReader.ReadSingle();
						avatarData.avatarImageInfos[k].angle = (float)binaryReader.ReadSingle();
						avatarData.avatarImageInfos[k].parts = (AVATAR_PARTS)binaryReader.ReadInt32();
						avatarData.avatarImageInfos[k].renderOrder = (int)binaryReader.ReadInt32();	
					}
				}
				
				animation.avatarData.Add(avatarData);
			}
			// Keyed by the name read from the file, so a repeated clip name in the file makes Add
			// throw.
			avatarAnimationMap.Add(animation.clipName, animation);
		}
		
		if(binaryReader != null)
		{
			binaryReader.Close();
		}
		
		if(fileStream != null)
		{
			fileStream.Close();
		}
		
		if(memoryStream != null)
		{
			memoryStream.Close();
		}
	}
	
	/// <summary>
	/// Writes the whole map in the version-6 layout; FileMode.Create replaces any existing file at
	/// that path.
	/// </summary>
	public void SaveData()
	{
		FileStream fileStream = new FileStream( Application.dataPath + "/" + avatarBinaryFilePath + ".bytes", FileMode.Create, FileAccess.ReadWrite);
		BinaryWriter binaryWriter = new BinaryWriter(fileStream);
		
		// BinaryWriter writes ints and floats as four bytes, the bool as one byte and strings with
		// a length prefix, matching the BinaryReader calls in ReloadData.
		binaryWriter.Write(fileVersion);			// version
		binaryWriter.Write(avatarAnimationMap.Count);	// 보유 애니메이션 개수
		
		// Clips are written in dictionary enumeration order; ReloadData re-keys by name, so the
		// order does not matter when reading back.
		foreach(KeyValuePair<string, AvatarAnimation> item in avatarAnimationMap)
		{
			binaryWriter.Write(item.Value.clipName);			// 애니메이션 이름
			binaryWriter.Write(item.Value.frameTime);			// frameTime
			binaryWriter.Write(item.Value.loop);				// 루핑
			binaryWriter.Write(item.Value.anchorPoint.x);		// 기준선 X
			binaryWriter.Write(item.Value.anchorPoint.y);		// 기준선 Y
			binaryWriter.Write(item.Value.avatarData.Count);	// 해당 애니메이션 프레임 수
			
			for(int i = 0; i < item.Value.avatarData.Count; ++i)
			{
				for(int j = 0; j < 8; ++j)
				{
					binaryWriter.Write(item.Value.avatarData[i].avatarImageInfos[j].imgageDataPath);
					binaryWriter.Write(item.Value.avatarData[i].avatarImageInfos[j].collectionDataPath);
					binaryWriter.Write(item.Value.avatarData[i].avatarImageInfos[j].spriteName);
					binaryWriter.Write(item.Value.avatarData[i].avatarImageInfos[j].baseSpriteName);
					binaryWriter.Write(item.Value.avatarData[i].avatarImageInfos[j].baseSpriteId);
					binaryWriter.Write(item.Value.avatarData[i].avatarImageInfos[j].position.x);
					binaryWriter.Write(item.Value.avatarData[i].avatarImageInfos[j].position.y);
					binaryWriter.Write(item.Value.avatarData[i].avatarImageInfos[j].position.z);
					binaryWriter.Write(item.Value.avatarData[i].avatarImageInfos[j].angle);
					binaryWriter.Write((int)item.Value.avatarData[i].avatarImageInfos[j].parts);
					binaryWriter.Write(item.Value.avatarData[i].avatarImageInfos[j].renderOrder);
				}
			}
		}
		
		binaryWriter.Close();
		fileStream.Close();
	}
	
	/// <summary>
	/// Ignores an empty name or one already in the map, so an existing clip is never replaced.
	/// </summary>
	public void AddClip(string clipName, Vector2 anchorPoint)
	{
		if(clipName == string.Empty)
		{
			return;
		}
		
		AvatarAnimation animation = null;
		if(avatarAnimationMap.TryGetValue(clipName, out animation))
		{
			return;
		}
		
		animation = new AvatarAnimation();
		animation.clipName = clipName;
		animation.frameTime = 1f;
		animation.loop = true;
		animation.anchorPoint = anchorPoint;

		avatarAnimationMap.Add(clipName, animation);
	}
	
	/// <summary>
	/// Returns false for an empty name, an existing destination or a missing source; otherwise
	/// builds new frames whose slots are struct copies, so editing the copy leaves the source clip
	/// unchanged.
	/// </summary>
	public bool CopyClip(string srcClipName, string destClipName)
	{
		if(srcClipName == string.Empty || destClipName == string.Empty)
		{
			return false;
		}
		
		AvatarAnimation destAnimation = null;
		if(avatarAnimationMap.TryGetValue(destClipName, out destAnimation))
		{
			return false;
		}
		
		AvatarAnimation srcAnimation = null;
		
		if(!avatarAnimationMap.TryGetValue(srcClipName, out srcAnimation))
		{
			return false;
		}
		
		destAnimation = new AvatarAnimation();
		destAnimation.clipName = destClipName;
		destAnimation.frameTime = srcAnimation.frameTime;
		destAnimation.loop = srcAnimation.loop;
		destAnimation.anchorPoint = srcAnimation.anchorPoint;
		
		for(int i = 0; i < srcAnimation.avatarData.Count; ++i)
		{
			AvatarData destAvatarData = new AvatarData();
			for(int j = 0; j < 8; ++j)
			{
				destAvatarData.avatarImageInfos[j] = srcAnimation.avatarData[i].avatarImageInfos[j];
			}
			destAnimation.avatarData.Add(destAvatarData);
		}
		
		avatarAnimationMap.Add(destClipName, destAnimation);
				
		return true;
	}
	
	/// <summary>
	/// A taken newName is checked first, so renaming a clip to its own name returns before doing
	/// anything; otherwise the clip's clipName and its map key are both updated.
	/// </summary>
	public void ChangeClipName(string oldName, string newName)
	{
		if(newName == string.Empty)
		{
			return;
		}
		
		AvatarAnimation animation = null;
		if(avatarAnimationMap.TryGetValue(newName, out animation))
		{
			return;
		}
		
		animation = null;
		if(!avatarAnimationMap.TryGetValue(oldName, out animation))
		{
			return;
		}
		
		animation.clipName = newName;
		
		avatarAnimationMap.Remove(oldName);
		avatarAnimationMap.Add(newName, animation);
	}
	
	/// <summary>
	/// Removing a name that is not in the map does nothing.
	/// </summary>
	public void DeleteClip(string clipName)
	{		
		if(clipName == string.Empty)
		{
			return;
		}
		
		avatarAnimationMap.Remove(clipName);
	}
	
	/// <summary>
	/// Returns null for an empty name or an unknown clip.
	/// </summary>
	public AvatarAnimation GetAnimation(string clipName)
	{
		if(clipName == string.Empty)
		{
			return null;
		}
		
		AvatarAnimation animation = null;
		if(!avatarAnimationMap.TryGetValue(clipName, out animation))
		{
			return null;
		}
		
		return animation;
	}
	
	/// <summary>
	/// Frame count times frameTime, e.g. 12 frames with frameTime 0.1 give 1.2; a null or empty
	/// name or an unknown clip gives 0.
	/// </summary>
	public float GetAnimationTime(string clipName)
	{
		float res = 0f; 
		if(!string.IsNullOrEmpty(clipName)){
			AvatarManager.AvatarAnimation animation =  GetAnimation(clipName);
			if(animation != null){
				res = animation.avatarData.Count * animation.frameTime;
			}
		}

		return res;
	}
};
