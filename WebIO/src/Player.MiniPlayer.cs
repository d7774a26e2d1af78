/*
 * Builds and refreshes a player's avatar on the 2D mini view. InitMiniPlayerInfo creates a child
 * object with an AvatarComponent the first time it is called. On every call it then applies the
 * face and skin, special-mode weapons, the idle pose, uniform colours and overlay effects, based
 * on team and game options. GetDirrectionByDirVec turns a vector into a direction index from 0 to
 * 4. The index comes only from the vector's angle to +Z, so mirrored left and right vectors get
 * the same index.
 */
using UnityEngine;


public partial class Player : MonoBehaviour
{
    public void InitMiniPlayerInfo( GameObject mini2DPlayerParentObject )
    {
        // With no parent, nothing is created or updated, and avatarComponent may stay unset.
        if (mini2DPlayerParentObject == null) return;

        // The object is created only once. Later calls reuse miniPlayerObj and avatarComponent and
        // only re-apply the appearance.
        if ( miniPlayerObj == null )
        {
            miniPlayerObj = new GameObject( this.name );

            miniPlayerObj.transform.parent = mini2DPlayerParentObject.transform;
            miniPlayerObj.transform.localScale = new Vector3( 1f, 1f, 1f );
            miniPlayerObj.transform.localPosition = new Vector3( 0f, 0f, 200f );
            
            avatarComponent = miniPlayerObj.AddComponent<AvatarComponent>();
        }

        {
            if ( bMyTeam )
            {
                //마스크게임 옵션 허용 상태인지
                //내가 착용한 마스크가 있는지
                if( GameManager.Instance.gameOption.showMask == true && GameManager.Instance.myMaskDeckCode.v > 0 )
                {
                    GameManager.ItemMaskCard temp = GameManager.Instance.GetItemMaskCard( GameManager.Instance.myMaskDeckCode.v );

                    // A worn mask replaces the head with the mask's face, while the card's skin is
                    // kept.
                    avatarComponent.InitPartIndexStringInfo( temp.myFaceName, playerInfo.tableOriginCardInfo.skinName, false );
                }
                else                
                    avatarComponent.InitPartIndexStringInfo( playerInfo.tableOriginCardInfo.headName, playerInfo.tableOriginCardInfo.skinName, false );
            }
            else
            {
                string enemyFaceName = string.Empty;

                //마스크게임 옵션 허용 상태인지
                //상대팀이 착용한 마스크가 있는지
                if( GameManager.Instance.enemyMaskShowOption == true && GameManager.Instance.enemyTeamMaskItemIndex.v > 0 )
                {
                    GameManager.ItemMaskCard temp = GameManager.Instance.GetItemMaskCard( GameManager.Instance.enemyTeamMaskItemIndex.v );

                    enemyFaceName = temp.myFaceName;
                }
                else
                {
                    enemyFaceName = playerInfo.tableOriginCardInfo.headName;
                }

                if( GameManager.Instance.gameOption.showMask == true && GameManager.Instance.enemyMaskShowOption == true && GameManager.Instance.myMaskDeckCode.v > 0 )
                {
                    GameManager.ItemMaskCard temp = GameManager.Instance.GetItemMaskCard( GameManager.Instance.myMaskDeckCode.v );

                    if( temp.myFaceName == enemyFaceName )
                    {
                        enemyFaceName = temp.enemyFaceName;
                    }
                }


                avatarComponent.InitPartIndexStringInfo( enemyFaceName, playerInfo.tableOriginCardInfo.skinName, false );





                // Weapons are set only for enemy players in special mode. A missing stage or team
                // table skips them without error.
                if( GameManager.Instance.specialModeGame == true )
                {
                    GameManager.SpecialStage table = GameManager.Instance.GetSpecialStageTable( GameManager.Instance.specialModeStageIndex.v );
                    if( table != null )
                    {
                        GameManager.SpecialStageTeam teamTable = GameManager.Instance.GetSpecialStageTeamTable( table.teamNumber );
                        if( teamTable != null )
                        {
                            avatarComponent.InitWeaponIndexStringInfo( teamTable.weapon1, teamTable.weapon2, false );
                        }
                    }
                }




            }            
        }

        avatarComponent.ChangeAnimation( "Idle_90", true );
        // Index 2 is the 67.5 to 112.5 degree bucket of GetDirrectionByDirVec, which matches the
        // 90 degree idle animation set just above.
        avatarDir = 2;

		// If no uniform card is found, the avatar keeps its current colours.
		GameManager.ItemUniformCard itemUniformCard = GameManager.Instance.GetItemUniformCard( bMyTeam ? GameManager.Instance.myTeamUniformIndex.v : GameManager.Instance.enemyTeamUniformIndex.v );
        if (itemUniformCard != null)
        {
            Vector3 upperColor = Vector3.zero;
            Vector3 bottomColor = Vector3.zero;


            if( myPositionType != PositionType.GOALKEEPER )
            {
                upperColor = itemUniformCard.homeTop;
                bottomColor = itemUniformCard.homeBottom;

            }
            else
            {
                upperColor = itemUniformCard.homeKeeperTop;
                bottomColor = itemUniformCard.homeKeeperBottom;
            }
                        
            if (!bMyTeam)
            {
                int myCurrentEquipCode = GameManager.Instance.GetMyCurrentEquipUniformCode();
                GameManager.ItemUniformCard myUniform = GameManager.Instance.GetItemUniformCard( myCurrentEquipCode );

                if ( itemUniformCard.name == myUniform.name )
                {
                    if ( myPositionType != PositionType.GOALKEEPER )
                    {
                        upperColor = itemUniformCard.awayTop;
                        bottomColor = itemUniformCard.awayBottom;
                    }
                    else
                    {
                        upperColor = itemUniformCard.awayKeeperTop;
                        bottomColor = itemUniformCard.awayKeeperBottom;
                    }
                }
            }

            avatarComponent.ChangeUniformColor( upperColor, bottomColor );

        }


        // These run after the avatar is configured, on every call, including calls that reuse the
        // existing object.
        InitPressEffect();
        InitPotentialNameEffect();
        InitPlayerNameLabel();
        InitFriendIcon();
        InitLowStaminaEffect();
        
        // In collaboration games, the potential effect is turned on for enemy players only.
        if ( GameManager.Instance.collaboMonsterGame || GameManager.Instance.collaboAnimationGame )
        {
            if ( bMyTeam == false )
            {
                ShowPotentialActiveEffect( true );
            }
        }
    }

    //각도에 따라 8방향 설정
    public static int GetDirrectionByDirVec( Vector3 dirVec )
    {
        float dot = 0f;

        // A zero vector leaves dot at 0, which is 90 degrees, so it returns direction 2.
        if ( dirVec != Vector3.zero )
        {
            dot = Vector3.Dot( dirVec.normalized, new Vector3( 0f, 0f, 1f ) );
        }

        int newDir = 0;

        // Buckets are 45 degrees wide and centred on multiples of 45. For example, (1,0,1)
        // normalises to a dot of 0.707. That is not above cos 22.5 (0.924) but is above cos 67.5
        // (0.383), so it returns 1. (-1,0,1) also returns 1, and a Y component lowers the dot as
        // well.
        if ( dot > Mathf.Cos( 22.5f * Mathf.Deg2Rad ) )
        {
			newDir = 0;
        }
        else if ( dot > Mathf.Cos( 67.5f * Mathf.Deg2Rad ) )
        {
			newDir = 1;
        }
        else if ( dot > Mathf.Cos( 112.5f * Mathf.Deg2Rad ) )
        {
			newDir = 2;
        }
        else if ( dot > Mathf.Cos( 157.5f * Mathf.Deg2Rad ) )
        {
			newDir = 3;
        }
        else
        {
			// Anything within 22.5 degrees of -Z falls here.
			newDir = 4;
        }

        return newDir;
    }
}
