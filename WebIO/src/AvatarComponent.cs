/*
 * Drives a tk2d sprite avatar built from several child part objects (shadow, body, uniform, light,
 * face, two weapons), playing frame-based animation clips fetched from the game's AvatarManager.
 * ChangeAnimation is the main entry: it resets state, resolves per-frame sprite ids for the body,
 * face and weapons from name strings, binds each part to a collection, and then Update advances
 * the frame from elapsed time. UpdateCurrentFrameAnimationPos does the drawing; it runs only when
 * the frame differs from renderFrame, so every setter that changes appearance resets renderFrame
 * to -1 to force a redraw. Sprite collections live in a static array shared by all instances and
 * are loaded lazily when the first slot is empty.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public partial class AvatarComponent : MonoBehaviour
{
    /// <summary>
    /// Per-clip cache of resolved sprite ids, one entry per animation frame. The body/face cache
    /// uses the two arrays as named; the weapon cache reuses bodySpriteIds for weapon 1 and
    /// faceSpriteIds for weapon 2.
    /// </summary>
    class SpriteIdData
    {
        public int[] bodySpriteIds;
        public int[] faceSpriteIds;
    }

    /// <summary>
    /// Clip currently bound; null means no clip, and every drawing and id-resolving method then
    /// returns early.
    /// </summary>
    public AvatarManager.AvatarAnimation animationData;
    int currentFrame;
    public bool bFlipX;
    /// <summary>
    /// A negative start time means stopped: Update animates only while this is 0 or more, and
    /// StopAnimation and ClearData set it back to -1.
    /// </summary>
    float animationStartTime = -1;      //0초 다음 프레임부터 계산되므로 -1을 초기 값으로 함

    /// <summary>
    /// Points at the cache entry for the current clip; it is read by frame index when drawing, so
    /// its arrays must have one slot per frame of animationData.
    /// </summary>
    SpriteIdData curBodyFaceSprites;
    /// <summary>
    /// Keyed by clip name only, so the cached ids do not reflect the index strings; callers that
    /// change those strings clear the map before resolving again.
    /// </summary>
    Dictionary<string, SpriteIdData> bodyFaceSpriteMap = new Dictionary<string, SpriteIdData>();

    /// <summary>
    /// Last frame actually drawn; -1 matches no valid frame and so forces the next
    /// UpdateCurrentFrameAnimationPos to redraw.
    /// </summary>
    int renderFrame = -1;

    GameObject[] partObjects = new GameObject[AvatarManager.partCount];
    tk2dSprite[] partSprites = new tk2dSprite[AvatarManager.partCount];
    /// <summary>
    /// Static and shared by every avatar. Slots used here: 0 for shadow, body and light, 1 for both
    /// uniform parts, 2 for the face, 3 for both weapons.
    /// </summary>
    public static tk2dSpriteCollectionData[] collectionData = new tk2dSpriteCollectionData[AvatarManager.collectionCount];

    /// <summary>
    /// Extra per-part displacement added to the animated position; it takes effect only on the next
    /// redraw.
    /// </summary>
    Vector3[] offsets = new Vector3[AvatarManager.partCount];

    public string clipName = string.Empty;
    public string uniformUpperName = string.Empty;
    public string uniformLowerName = string.Empty;
    public string part2BodyIndexString = string.Empty;
    public string part6FaceIndexString = string.Empty;

	public string part7WeaponIndexString = string.Empty;
	public string part8WeaponIndexString = string.Empty;
	SpriteIdData curWeaponSprites;
	Dictionary<string, SpriteIdData> weaponSpriteMap = new Dictionary<string, SpriteIdData>();

    /// <summary>
    /// Chooses the clock for playback: MTime.time when true, UnityEngine.Time.time otherwise.
    /// PlayAnimation, Update and IsEndAnim all read the same choice, so changing it mid-play mixes
    /// clocks.
    /// </summary>
    public bool useMTime = true;

    //리소스가 로드된 시점에 동작되어야 함!
    public static void InitCollections()
    {
        // A missing prefab leaves its slot null rather than stale, and callers skip id lookups for
        // null slots.
        for (int i = 0; i < AvatarManager.collectionCount; ++i)
        {
            GameObject collectionObj = Resource.Load<GameObject>(AvatarManager.partCollections[i]);
            if (null != collectionObj)
            {
                collectionData[i] = collectionObj.GetComponent<tk2dSpriteCollectionData>();
            }			
			else
			{
                collectionData[i] = null;
			}
        }
    }

    public static void ClearCollections()
    {
        // After clearing, the next ChangeAnimation or InitPartSprite sees slot 0 empty and reloads
        // all collections.
        for (int i = 0; i < AvatarManager.collectionCount; ++i)
        {
            collectionData[i] = null;
        }
    }

    void Awake()
    {
        for (int i = 0; i < AvatarManager.partCount; ++i)
        {
            partObjects[i] = null;
            partSprites[i] = null;
            offsets[i] = Vector3.zero;
        }
        // Builds or adopts the child part objects before any animation call, since drawing writes
        // to partObjects without null checks.
        InitPartObjects();
    }

    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {
        //animation을 실시간으로 변경하기 위해서, animationData가 Update에서 설정되는 경우!
        if (0 <= animationStartTime && null != animationData &&
            0 < animationData.frameTime && 0 < animationData.avatarData.Count)
        {
            float curTime = 0;
            if (useMTime)
            {
                curTime = MTime.time;
            }
            else
            {
                curTime = UnityEngine.Time.time;
            }
            // Frames since start. Example: start 10.0, now 10.35, frameTime 0.1 gives index 3;
            // with 4 frames currentFrame is 3, and a looping clip at index 5 shows frame 1.
            int index = (int)((curTime - animationStartTime) / animationData.frameTime);

            currentFrame = index % animationData.avatarData.Count;
            // A non-looping clip stops as soon as it reaches its last frame and holds that frame;
            // StopAnimation(false) keeps currentFrame, so the last frame is still drawn below.
            if (false == animationData.loop && (animationData.avatarData.Count - 1) <= index )
            {
                currentFrame = animationData.avatarData.Count - 1;
                StopAnimation(false);
            }        

            UpdateCurrentFrameAnimationPos();
        }        
    }

    /// <summary>
    /// Resets playback so that the next clip starts at frame 0 and is redrawn even if it happens to
    /// land on the same frame number.
    /// </summary>
    void ClearData()
    {
        animationStartTime = -1;
        currentFrame = 0;
        renderFrame = -1;

        animationData = null;
        clipName = string.Empty;
    }

    void InitPartObjects()
    {
        Transform partTransform = null;
        for (int i = 0; i < AvatarManager.partCount; ++i)
        {
            string partName = string.Empty;
            // Maps each part index to the child object name that is looked up or created; the
            // order must match the part order used by avatarImageInfos and by the drawing switch.
            switch (i)
            {
                case 0:
                    {
                        partName = "1_shadow";
                    }
                    break;
                case 1:
                    {
                        partName = "2_body";
                    }
                    break;
                case 2:
                    {
                        partName = "3_uniform_upper_socks";
                    }
                    break;
                case 3:
                    {
                        partName = "4_rim_light";
                    }
                    break;
                case 4:
                    {
                        partName = "5_uniform_lower";
                    }
                    break;
                case 5:
                    {
                        partName = "6_face";
                    }
                    break;
                case 6:
                    {
                        partName = "7_weapon1";
                    }
                    break;
                case 7:
                    {
                        partName = "8_weapon2";
                    }
                    break;
                default:
                    break;
            }

            // An existing child with this name is reused, so parts set up in the scene or editor
            // keep their components; otherwise a new object with a fresh tk2dSprite is created.
            partTransform = this.gameObject.transform.FindChild(partName);

            if (null == partTransform)
            {
                partObjects[i] = new GameObject(partName);
                partSprites[i] = partObjects[i].AddComponent<tk2dSprite>();
            }
            else
            {
                partObjects[i] = partTransform.gameObject;
                partSprites[i] = partObjects[i].GetComponent<tk2dSprite>();
            }

            // Reparents and resets every part so that animation positions are applied relative to
            // the avatar root.
            partObjects[i].transform.parent = this.gameObject.transform;
            partObjects[i].transform.localPosition = Vector3.zero;
            partObjects[i].transform.localScale = Vector3.one;
            partObjects[i].transform.localRotation = Quaternion.identity;
        }        
    }
    
    /// <summary>
    /// With bNowUpdate false the strings are only stored and take effect at the next
    /// ChangeAnimation; with true the ids are re-resolved and redrawn at once, but only when a
    /// string actually changed.
    /// </summary>
    public void InitPartIndexStringInfo(string faceString, string bodyColorString, bool bNowUpdate)
    {
        if (bNowUpdate)
        {
            if (part2BodyIndexString != bodyColorString || part6FaceIndexString != faceString)
            {
                part2BodyIndexString = bodyColorString;
                part6FaceIndexString = faceString;

                renderFrame = -1;

                // The cache is keyed by clip name, so it must be emptied here or the old ids for
                // this clip would be found again.
                bodyFaceSpriteMap.Clear();
                UpdateBodyFaceSpriteIds();

                UpdateCurrentFrameAnimationPos();
            }
        }
        else
        {
            part2BodyIndexString = bodyColorString;
            part6FaceIndexString = faceString;
        }
    }

    /// <summary>
    /// Copies this avatar's body, face and weapon strings onto another avatar and re-resolves that
    /// avatar's ids for its own current clip, then redraws it.
    /// </summary>
    public void ClonePartIndexStringInfo(AvatarComponent cloneComp)
    {
        if (null == cloneComp)
            return;

        cloneComp.renderFrame = -1;

        cloneComp.part2BodyIndexString = part2BodyIndexString;
        cloneComp.part6FaceIndexString = part6FaceIndexString;

        cloneComp.bodyFaceSpriteMap.Clear();
        cloneComp.UpdateBodyFaceSpriteIds();

		cloneComp.part7WeaponIndexString = part7WeaponIndexString;
		cloneComp.part8WeaponIndexString = part8WeaponIndexString;

		cloneComp.weaponSpriteMap.Clear();
		cloneComp.UpdateWeaponSpriteIds();

        cloneComp.UpdateCurrentFrameAnimationPos();
    }

    /// <summary>
    /// Resolves, for every frame of the current clip, the body and face sprite ids, reusing the
    /// cached entry for clipName when present.
    /// </summary>
    void UpdateBodyFaceSpriteIds()
    {
        if (null == animationData)
            return;
        if (0 >= animationData.avatarData.Count)
            return;

        if (bodyFaceSpriteMap.TryGetValue(clipName, out curBodyFaceSprites))
            return;

        curBodyFaceSprites = new SpriteIdData();
        curBodyFaceSprites.bodySpriteIds = new int[animationData.avatarData.Count];
        curBodyFaceSprites.faceSpriteIds = new int[animationData.avatarData.Count];

        for (int i = 0; i < animationData.avatarData.Count; ++i)
        {
            AvatarManager.AvatarData curAvatarData = animationData.avatarData[i];
            AvatarManager.AvatarImageInfo imageInfo = curAvatarData.avatarImageInfos[1];

            // With an index string the name is the part's spriteName with the string appended;
            // with an empty string the baseSpriteName is used unchanged. Lookup returns -1 when
            // the name is not found.
            string bodySpriteName = (string.Empty != part2BodyIndexString) ? imageInfo.spriteName + part2BodyIndexString : imageInfo.baseSpriteName;
            if (null != collectionData[0])
            {
                curBodyFaceSprites.bodySpriteIds[i] = collectionData[0].GetSpriteIdByName(bodySpriteName, -1);
            }

            imageInfo = curAvatarData.avatarImageInfos[5];

            string faceSpriteName = (string.Empty != part6FaceIndexString) ? imageInfo.spriteName + part6FaceIndexString : imageInfo.baseSpriteName;
            if (null != collectionData[2])
            {
                curBodyFaceSprites.faceSpriteIds[i] = collectionData[2].GetSpriteIdByName(faceSpriteName, -1);
            }
        }

        // Add would throw on a duplicate key, which cannot happen here because TryGetValue above
        // already returned for an existing clipName.
        bodyFaceSpriteMap.Add(clipName, curBodyFaceSprites);
    }

    /// <summary>
    /// Binds every part sprite to its collection and the frame-0 sprite id, then draws frame 0; it
    /// needs curBodyFaceSprites already resolved for this clip.
    /// </summary>
    void InitPartSprite()
    {
        //바디 모션 프레임이 없으면 처리하지 않음!
        if (null == animationData)
            return;
        if (0 >= animationData.avatarData.Count)
            return;

        //리소스 로딩이 안되어 있으면, 초기화 한다!
        if (null == collectionData[0])
        {
            AvatarComponent.InitCollections();
        }

        for (int i = 0; i < AvatarManager.partCount; ++i)
        {
            int baseIndex = 0;
            int collectionIndex = 0;

            if (0 == i) //그림자
            {
                baseIndex = animationData.avatarData[0].avatarImageInfos[i].baseSpriteId;
                collectionIndex = 0;
            }
            else if (1 == i) //바디
            {
                baseIndex = curBodyFaceSprites.bodySpriteIds[0];
                collectionIndex = 0;
            }
            else if (2 == i) //유니폼 상의
            {
                baseIndex = animationData.avatarData[0].avatarImageInfos[i].baseSpriteId;
                collectionIndex = 1;
            }
            else if (3 == i) //조명
            {
                baseIndex = animationData.avatarData[0].avatarImageInfos[i].baseSpriteId;
                collectionIndex = 0;
            }
            else if (4 == i) //유니폼 하의
            {
                baseIndex = animationData.avatarData[0].avatarImageInfos[i].baseSpriteId;
                collectionIndex = 1;
            }
            else if (5 == i) //갑옷 - 얼굴
            {
                baseIndex = curBodyFaceSprites.faceSpriteIds[0];
                collectionIndex = 2;
            }
            else if (6 == i) //갑옷 - 무기 1
            {
                baseIndex = (null != curWeaponSprites) ? curWeaponSprites.bodySpriteIds[0] : -1;
                collectionIndex = 3;
            }
            else if (7 == i) //갑옷 - 무기 2
            {
                baseIndex = (null != curWeaponSprites) ? curWeaponSprites.faceSpriteIds[0] : -1;
                collectionIndex = 3;
            }

            // A negative id, as for weapons with no resolved data, hides the part instead of
            // binding it.
            if (0 <= baseIndex)
            {
                if (null == partSprites[i])
                {
                    partSprites[i] = tk2dSprite.AddComponent(partObjects[i], collectionData[collectionIndex], baseIndex);
                }
                else
                {
                    partSprites[i].SwitchCollectionAndSprite(collectionData[collectionIndex], baseIndex);
                }
                partSprites[i].gameObject.SetActive(true);
            }
            else
            {
                if (null != partSprites[i])
                {
                    partSprites[i].gameObject.SetActive(false);
                }
            }

            if (null != partSprites[i] && null != partSprites[i].Collection && null != partSprites[i].Collection.inst)
            {
				// Applies a fixed sprite scale to every bound part; this is separate from the part
				// transform scale set by ChangeScale.
				Vector3 defaultScale = new Vector3(360f, 360f, 1f);
				partSprites[i].scale = defaultScale;
            }
        }

        // Resetting both values makes the call below draw frame 0 even if frame 0 was the last one
        // drawn.
        renderFrame = -1;
        currentFrame = 0;
        UpdateCurrentFrameAnimationPos();
    }

    /// <summary>
    /// Draws currentFrame: for each part it picks the sprite id, shows or hides the part, then sets
    /// its local position, rotation and flip from that frame's image info.
    /// </summary>
    public void UpdateCurrentFrameAnimationPos()
    {
        if (null == animationData)
            return;
        if (0 >= animationData.avatarData.Count)
            return;
        if (0 > currentFrame || animationData.avatarData.Count <= currentFrame)
            return;

        // Skips the whole pass when the frame is unchanged, which is why setters reset renderFrame
        // to -1.
        if (currentFrame == renderFrame)
            return;

        renderFrame = currentFrame;

        AvatarManager.AvatarData curAvatarData = animationData.avatarData[currentFrame];

        for (int i = 0; i < AvatarManager.partCount; ++i)
        {
            AvatarManager.AvatarImageInfo imageInfo = curAvatarData.avatarImageInfos[i];

            int spriteId = 0;

            if (0 == i) //그림자
            {
                spriteId = imageInfo.baseSpriteId;
            }
            else if (1 == i) //바디
            {
                // Body, face and weapon ids come from the per-clip caches indexed by frame; the
                // other parts use the base id stored in the frame data.
                spriteId = curBodyFaceSprites.bodySpriteIds[renderFrame];
            }
            else if (2 == i) //유니폼 상의
            {
                spriteId = imageInfo.baseSpriteId;
            }
            else if (3 == i) //조명
            {
                spriteId = imageInfo.baseSpriteId;
            }
            else if (4 == i) //유니폼 하의
            {
                spriteId = imageInfo.baseSpriteId;
            }
            else if (5 == i) //갑옷 - 얼굴
            {
                spriteId = curBodyFaceSprites.faceSpriteIds[renderFrame];
            }
            else if (6 == i) //갑옷 - 무기 1
            {
                spriteId = (null != curWeaponSprites) ? curWeaponSprites.bodySpriteIds[renderFrame] : -1;
            }
            else if (7 == i) //갑옷 - 무기 2
            {
                spriteId = (null != curWeaponSprites) ? curWeaponSprites.faceSpriteIds[renderFrame] : -1;
            }

            // Parts with a negative id or no collection are hidden and skip positioning through
            // continue; a part with no sprite component at all is still positioned.
            if (null != partSprites[i] && null != partSprites[i].Collection)
            {
                if (0 <= spriteId)
                {
                    if (false == partSprites[i].gameObject.activeSelf)
                    {
                        partSprites[i].gameObject.SetActive(true);
                    }

                    partSprites[i].SetSprite(spriteId);
                }
                else
                {
                    if (true == partSprites[i].gameObject.activeSelf)
                    {
                        partSprites[i].gameObject.SetActive(false);
                    }
                    continue;
                }
            }
            else if (null != partSprites[i])
            {
                if (true == partSprites[i].gameObject.activeSelf)
                {
                    partSprites[i].gameObject.SetActive(false);
                }
                continue;
            }

            // Mirrors x when flipped and sets z from render order. Example: renderOrder 2 gives z
            // 0.0003 and renderOrder 5 gives 0, so a higher order gets a smaller z; the part
            // offset is added last.
            partObjects[i].transform.localPosition = new Vector3(imageInfo.position.x * ((bFlipX) ? (-1) : 1), 
                imageInfo.position.y, 
                (5 - imageInfo.renderOrder) * 0.0001f) + offsets[i];

            partObjects[i].transform.localRotation = Quaternion.Euler(0, 0, imageInfo.angle * ((bFlipX) ? (-1) : 1));

            if (null != partSprites[i] && null != partSprites[i].Collection && null != partSprites[i].Collection.inst)
			{
                // The sprite flip is the inverse of bFlipX; the position and angle mirroring above
                // are applied separately.
                partSprites[i].FlipX(!bFlipX);
            }
        }
    }

    /// <summary>
    /// With bNowUpdate and a real change, the avatar redraws at once; otherwise the value is only
    /// stored and shows on the next frame change.
    /// </summary>
    public void SetFlipX(bool flipX, bool bNowUpdate)
    {
        if (bNowUpdate && bFlipX != flipX)
        {
            bFlipX = flipX;
            renderFrame = -1;
            UpdateCurrentFrameAnimationPos();
        }
        else
        {
            bFlipX = flipX;
        }
    }

    /// <summary>
    /// Starts timing from now; the frame shown still depends on Update, which needs a positive
    /// frameTime and at least one frame.
    /// </summary>
    public void PlayAnimation()
    {
        if (null == animationData)
            return;

        if (useMTime)
        {
            animationStartTime = MTime.time;
        }
        else
        {
            animationStartTime = UnityEngine.Time.time;
        }  
    }

    /// <summary>
    /// With bSetFirstFrame false the current frame stays on screen; with true frame 0 is drawn
    /// unless it is already the drawn frame.
    /// </summary>
    public void StopAnimation(bool bSetFirstFrame)
    {
        animationStartTime = -1;
        if (bSetFirstFrame)
        {
            currentFrame = 0;
            UpdateCurrentFrameAnimationPos();
        }        
    }

    public bool IsEndAnim()
    {
        // No clip or a stopped animation counts as ended; a non-looping clip is stopped by Update
        // on reaching its last frame, so this can become true before the full duration below.
        if (null == animationData || animationStartTime < 0)
            return true;

        // Uses the same clock as PlayAnimation. The end time is start + frameTime * Count, so 10
        // frames at 0.1 end 1.0 seconds after start.
        float curTime = useMTime ? MTime.time : UnityEngine.Time.time;
        if (animationStartTime + animationData.frameTime * animationData.avatarData.Count <= curTime)
            return true;

        return false;
    }

    /// <summary>
    /// Asking for the clip already set returns at once without restarting playback, even with
    /// bAutoPlay true.
    /// </summary>
    public void ChangeAnimation(string _clipName, bool bAutoPlay = true)
    {
        if (clipName == _clipName)
        {
            return;
        }

        AvatarManager avatarManager = null;
        avatarManager = GameManager.Instance.avatarManager;

        ClearData();

        // An unknown clip leaves animationData null and clipName empty; the steps below then
        // return early and the parts keep their previous sprites.
        animationData = avatarManager.GetAnimation(_clipName);
        if (null != animationData)
        {
            clipName = animationData.clipName;
        }
        else
        {
            clipName = string.Empty;
        }

        //리소스 로딩이 안되어 있으면, 초기화 한다!
        if (null == collectionData[0])
        {
            AvatarComponent.InitCollections();
        }

        // Order matters: ids must be resolved before InitPartSprite reads index 0 of the caches.
        UpdateBodyFaceSpriteIds();
		UpdateWeaponSpriteIds();

        InitPartSprite();

        if (bAutoPlay)
        {
            PlayAnimation();
        }
    }

    //새로운 색으로 수정해줌!
    public void ChangeUniformColor(Vector3 upperColor, Vector3 lowerColor)
    {        
        // Fixed part indices for the upper and lower uniform; the Vector3 components are used
        // directly as red, green and blue, with alpha set to 1.
        int upperindex = 2;
        int lowerindex = 4;
        Color setColor = Color.white;

        if (null != partSprites[upperindex])
        {
            setColor = new Color(upperColor.x, upperColor.y, upperColor.z);
            partSprites[upperindex].color = setColor;
        }

        if (null != partSprites[lowerindex])
        {
            setColor = new Color(lowerColor.x, lowerColor.y, lowerColor.z);
            partSprites[lowerindex].color = setColor;
        }
    }

    //새로운 색 적용
    public void CloneUniformColor(AvatarComponent cloneComp)
    {
        if (null == cloneComp)
            return;

        int upperindex = 2;
        int lowerindex = 4;

        // Copies only the two uniform colors, and only where both avatars have the sprite.
        if (null != partSprites[upperindex] && null != cloneComp.partSprites[upperindex])
        {
            cloneComp.partSprites[upperindex].color = partSprites[upperindex].color;
        }

        if (null != partSprites[lowerindex] && null != cloneComp.partSprites[lowerindex])
        {
            cloneComp.partSprites[lowerindex].color = partSprites[lowerindex].color;
        }
    }

    public void ChangeAllColor(Color setColor)
    {
        for (int i = 0; i < AvatarManager.partCount; ++i)
        {
            if (null != partSprites[i] && null != partSprites[i].Collection && partSprites[i].color != setColor)
            {
                partSprites[i].color = setColor;
            }            
        }
    }
    
    /// <summary>
    /// With bOnlyRGB the part keeps its current alpha, so only the color channels change.
    /// </summary>
    public void ChangePartColor(int partIndex, Color setColor, bool bOnlyRGB = true)
    {
        if (0 > partIndex || AvatarManager.partCount <= partIndex)
            return;

        if (null != partSprites[partIndex] && null != partSprites[partIndex].Collection && partSprites[partIndex].color != setColor)
        {
            if (bOnlyRGB)
                setColor.a = partSprites[partIndex].color.a;

            partSprites[partIndex].color = setColor;
        }
    }

    /// <summary>
    /// Copies transforms part by part and then the flip. If the flip value differs, SetFlipX
    /// redraws the clone, which recomputes each part's local position from the clone's own frame
    /// data and replaces the copied positions.
    /// </summary>
    public void ClonePosAndScaleAndFlip(AvatarComponent cloneComp)
    {
        if (null == cloneComp)
            return;
        for (int i = 0; i < AvatarManager.partCount; ++i)
        {
            cloneComp.partObjects[i].transform.localPosition = partObjects[i].transform.localPosition;
            cloneComp.partObjects[i].transform.localScale = partObjects[i].transform.localScale;
        }
        cloneComp.SetFlipX(this.bFlipX, true);
    }

    /// <summary>
    /// Writes the color only when alpha differs, keeping the existing RGB.
    /// </summary>
    public void SetAlpha(float alpha)
    {
        for (int i = 0; i < AvatarManager.partCount; ++i)
        {
            if (null != partSprites[i] && null != partSprites[i].Collection)
            {
                Color col = partSprites[i].color;
                if (col.a != alpha)
                {
                    col.a = alpha;
                    partSprites[i].color = col;
                }
            } 
        }
    }

    public void SetAlpha(int index, float alpha)
    {
        if (0 > index || AvatarManager.partCount <= index)
            return;

        if (null != partSprites[index] && null != partSprites[index].Collection)
        {
            Color col = partSprites[index].color;
            if (col.a != alpha)
            {
                col.a = alpha;
                partSprites[index].color = col;
            }
        }        
    }

    /// <summary>
    /// Sets the part's transform scale, with z fixed at 1; a later redraw changes position and
    /// rotation but not this scale.
    /// </summary>
    public void ChangeScale(int index, float scale)
    {
        if (0 > index || AvatarManager.partCount <= index)
            return;

        partObjects[index].transform.localScale = new Vector3(scale, scale, 1);
    }

    public Vector3 GetScale(int index)
    {
        if (0 > index || AvatarManager.partCount <= index)
            return Vector3.one;
        return partObjects[index].transform.localScale;
    }

    /// <summary>
    /// Stored only; since renderFrame is not reset, the offset appears at the next frame change or
    /// forced redraw.
    /// </summary>
    public void ChangeOffset(int index, Vector3 offset)
    {
        if (0 > index || AvatarManager.partCount <= index)
            return;

        offsets[index] = offset;
    }

    /// <summary>
    /// Index 5 is the face part and index 1 the body part, matching the names set in
    /// InitPartObjects.
    /// </summary>
    public GameObject GetFaceObject()
    {
        return partObjects[5];
    }

    public GameObject GetBodyObject()
    {
        return partObjects[1];
    }

	/// <summary>
	/// Same pattern as InitPartIndexStringInfo but for the two weapon parts and their separate
	/// cache.
	/// </summary>
	public void InitWeaponIndexStringInfo(string weapon1String, string weapon2String, bool bNowUpdate)
	{
		if (bNowUpdate)
		{
			if (part7WeaponIndexString != weapon1String || part8WeaponIndexString != weapon2String)
			{
				part7WeaponIndexString = weapon1String;
				part8WeaponIndexString = weapon2String;

				renderFrame = -1;

				weaponSpriteMap.Clear();
				UpdateWeaponSpriteIds();

				UpdateCurrentFrameAnimationPos();
			}
		}
		else
		{
			part7WeaponIndexString = weapon1String;
			part8WeaponIndexString = weapon2String;
		}
	}

	void UpdateWeaponSpriteIds()
	{
		if (null == animationData)
			return;
		if (0 >= animationData.avatarData.Count)
			return;

		// On a cache miss TryGetValue sets curWeaponSprites to null, so when both weapon strings
		// are empty the method returns with null and both weapon parts are drawn hidden.
		if (weaponSpriteMap.TryGetValue(clipName, out curWeaponSprites))
			return;

		if ( part7WeaponIndexString == string.Empty && part8WeaponIndexString == string.Empty)
			return ;

		curWeaponSprites = new SpriteIdData();
		curWeaponSprites.bodySpriteIds = new int[animationData.avatarData.Count];
		curWeaponSprites.faceSpriteIds = new int[animationData.avatarData.Count];

		for (int i = 0; i < animationData.avatarData.Count; ++i)
		{
			AvatarManager.AvatarData curAvatarData = animationData.avatarData[i];
			// Every frame starts at -1 so that frames with no weapon image, or an empty collection
			// slot, hide the weapon part.
			curWeaponSprites.bodySpriteIds[i] = -1;
			curWeaponSprites.faceSpriteIds[i] = -1;

			AvatarManager.AvatarImageInfo imageInfo = curAvatarData.avatarImageInfos[6];
			// A frame whose weapon image has neither name is skipped and keeps -1.
			if (  imageInfo.spriteName != string.Empty || imageInfo.baseSpriteName != string.Empty)
			{
				string weapon1 = (string.Empty != part7WeaponIndexString) ? imageInfo.spriteName + part7WeaponIndexString : imageInfo.baseSpriteName;
				if (null != collectionData[3])
				{
					curWeaponSprites.bodySpriteIds[i] = collectionData[3].GetSpriteIdByName(weapon1, -1);
				}
			}

			imageInfo = curAvatarData.avatarImageInfos[7];
			if (imageInfo.spriteName != string.Empty || imageInfo.baseSpriteName != string.Empty)
			{
				string weapon2 = (string.Empty != part8WeaponIndexString) ? imageInfo.spriteName + part8WeaponIndexString : imageInfo.baseSpriteName;
				if (null != collectionData[3])
				{
					curWeaponSprites.faceSpriteIds[i] = collectionData[3].GetSpriteIdByName(weapon2, -1);
				}
			}
		}

		weaponSpriteMap.Add(clipName, curWeaponSprites);
	}

    /// <summary>
    /// Empties both caches without touching the current entries; fresh ids are built the next time
    /// the Update*SpriteIds methods run.
    /// </summary>
    public void ClearBodyFaceWeaponMap()
    {
        bodyFaceSpriteMap.Clear();
        weaponSpriteMap.Clear();
    }
}
