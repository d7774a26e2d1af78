/*
 * Draws an arrow button on the screen border for each of the 11 own-team players whose minimap
 * position is off screen, and a tap on an arrow makes the own-team ball holder pass to that
 * player. Initialize clones one scene button into 11. After that, while bStartPoint and bShow are
 * set and play is running, each Update rebuilds the border and casts a segment from the screen
 * center to each player. The arrow is placed and turned where that segment crosses the border.
 * SetShow, Stop and Resume switch that loop on or off and show or hide all arrows together.
 */
using UnityEngine;

public class MyTeamPointArrow : MonoBehaviour
{
	private const int MaxPlayer = 11;

	private bool bCheckOverlapAndRePosition = false;
	private bool bCheckOverlapAndFixPosition = false;

    /// <summary>
    /// When true, arrows stay only on the half of the border on the side my team attacks: x below
    /// zero when bMyTeamAttackDirectionIsLeft is set, otherwise x above zero.
    /// </summary>
    public static bool bShowHalfArea = true;
	
	GameObject[] PointArrowButton;
	GameObject[] PointArrowName;
	/// <summary>
	/// Player indices whose arrow landed on the left, top, right or bottom edge this frame; each
	/// counter gives the number of valid entries and is reset at the start of every update.
	/// </summary>
	int[] LeftLinePlayerIndex;
	int[] TopLinePlayerIndex;
	int[] RightLinePlayerIndex;
	int[] BottomLinePlayerIndex;
	
	int LeftLinePlayerCounter = 0;
	int TopLinePlayerCounter = 0;
	int RightLinePlayerCounter = 0;
	int BottomLinePlayerCounter = 0;
	
	bool bShow = false;

    /// <summary>
    /// Largest ball-to-player distance, counted in Ball.oneMeter.v units, that still gets an arrow.
    /// </summary>
    public static float ShowRadius = 40.0f;
	
	struct Line
	{
		public Vector2 A;
		public Vector2 B;
	};
	
	/// <summary>
	/// Edges of the visible area in a space centered on the origin: 0 left, 1 top, 2 right, 3
	/// bottom.
	/// </summary>
	Line[] CameraOutLine = new Line[4];
	Rect viewScreenRect = new Rect();

    /// <summary>
    /// Update does nothing until this is true, so the arrays built by Initialize exist before they
    /// are read.
    /// </summary>
    public bool bStartPoint = false;

    private void Start()
    {
	}
	
	void Update()
	{
        if (!GameManager.Instance.gamePlay)
        {
            return;
        }

        if (!bStartPoint)
        {
            return;
        }

        UpdateArrowButtonPosition();
	}
	
	void UpdateArrowButtonPosition()
	{
        if (!bShow)
        {
            return;
        }

        Player p = GameManager.Instance.m_MiniMapPlay.ball.owner;
        // With no ball owner the arrows are hidden and the pass below still runs, so off-screen
        // players can get arrows again this frame; an opponent owner ends the update with all
        // arrows hidden.
        if (p != null)
        {
            if (p.bMyTeam == false)
            {
                Hide();
                return;
            }
        }
        else
        {
            Hide();
        }

        Vector3 WorldRectLeftBottom = new Vector3(0, 0, 0);
        Vector3 WorldRectSize = new Vector3(0, 0, 0);
        GameManager.Instance.zoomCameraController.GetCurrentWorldRect(ref WorldRectLeftBottom, ref WorldRectSize);
		
        // A fixed 1280 by 720 layout centered on the origin: edges at x ±640, top at 360 - 107 =
        // 253, bottom at -360, or -280 while the gauge panel is visible.
        float halfWidth = 1280.0f / 2;
        float halfHeight = 720.0f / 2;
		
		float topDpadH = 107;
		
		
		CameraOutLine[1].A = new Vector2(-halfWidth, halfHeight - topDpadH);
		CameraOutLine[1].B = new Vector2(halfWidth, CameraOutLine[1].A.y);
		
		float addAdjust = 0.0f;
		if (PotentialGaugeData.Instance != null)
		{
			if (PotentialGaugeData.Instance.backgroundPanelObj.activeSelf == true)
			{
				addAdjust = 80.0f;
			}
		}
		CameraOutLine[3].A = new Vector2(-halfWidth, -halfHeight + addAdjust);
		CameraOutLine[3].B = new Vector2(halfWidth, CameraOutLine[3].A.y);
		
		CameraOutLine[0].A = new Vector2(-halfWidth, CameraOutLine[1].A.y);
		CameraOutLine[0].B = new Vector2(-halfWidth, CameraOutLine[3].A.y);
		
		CameraOutLine[2].A = new Vector2(halfWidth, CameraOutLine[1].A.y);
		CameraOutLine[2].B = new Vector2(halfWidth, CameraOutLine[3].A.y);
		

        // The rect starts at the bottom-left corner: width 1280, height 253 - (-360 + addAdjust),
        // which is 613 or 533.
        viewScreenRect.Set(CameraOutLine[3].A.x,
                           CameraOutLine[3].A.y,
                           CameraOutLine[3].B.x - CameraOutLine[3].A.x,
                           CameraOutLine[1].A.y - CameraOutLine[3].A.y);

        int i = 0;
		LeftLinePlayerCounter = 0;
		TopLinePlayerCounter = 0;
		RightLinePlayerCounter = 0;
		BottomLinePlayerCounter = 0;
		
		Vector2 CenterPos = new Vector2(0.0f, 0.0f);
		for(int k=0; k<MaxPlayer; k++)
		{
            float d = Vector3.Distance(GameManager.Instance.m_MiniMapPlay.player[k].transform.localPosition, GameManager.Instance.m_MiniMapPlay.ball.transform.localPosition);
            Vector3 playerpos = GameManager.Instance.m_MiniMapPlay.player[k].GetMiniPlayerObjPos(false);
            Vector3 screenPos = GameManager.Instance.zoomCameraController.GetWorldToScreenPointByMiniObjPos(playerpos);
			if ( viewScreenRect.Contains( screenPos ))
			{
				//in the view port
				PointArrowButton[k].SetActive(false);
			}
			else
			{
				//out of the view port
                PointArrowButton[k].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				
				// Edges are tested in the order left, top, right, bottom, and the first crossing
				// wins. Example: for a player at (1000, 500) the left edge misses because the
				// segment's x range 0..1000 excludes -640, and the top edge y = 253 is crossed at
				// x = 506.
				for(int j=0; j<4; j++)
				{
					
					Vector2 IntersectionPos = LinelineIntersection(
						new Vector2(CameraOutLine[j].A.x, CameraOutLine[j].A.y),
						new Vector2(CameraOutLine[j].B.x, CameraOutLine[j].B.y),
						new Vector2(CenterPos.x, CenterPos.y),
						new Vector2(screenPos.x, screenPos.y));
					
					if ( IntersectionPos != Vector2.zero)
					{
						// An arrow too far from the ball, or on the filtered half, is hidden, and
						// the edge search stops for that player.
						if (d > ShowRadius * Ball.oneMeter.v)
                        {
                            PointArrowButton[k].SetActive(false);
                            break;
                        }
                        else if (bShowHalfArea)
                        {
                            if (GameManager.Instance.bMyTeamAttackDirectionIsLeft)
                            {
                                if (IntersectionPos.x > 0.0f)
                                {
                                    PointArrowButton[k].SetActive(false);
                                    break;
                                }
                            }
                            else
                            {
                                if (IntersectionPos.x < 0.0f)
                                {
                                    PointArrowButton[k].SetActive(false);
                                    break;
                                }
                            }
                        }

                        PointArrowButton[k].SetActive(true);
                        PointArrowButton[k].name = "PointArrowButton_" + GameManager.Instance.m_MiniMapPlay.player[k].playerInfo.tableOriginCardInfo.targetName;
						
						LeftLinePlayerIndex[i] = -1;
						TopLinePlayerIndex[i] = -1;
						RightLinePlayerIndex[i] = -1;
						BottomLinePlayerIndex[i] = -1;
						
						
						// The arrow sits 65 units inward along the center ray: the crossing (506,
						// 253), length about 565.7, becomes about (447.9, 223.9).
						PointArrowButton[k].transform.localPosition = IntersectionPos - IntersectionPos.normalized * 65.0f;
						// The ray angle plus 90 degrees turns the arrow along the ray: 26.57 + 90
						// = 116.57 for (506, 253). The label gets the opposite rotation so its
						// text stays level.
						float angle = Mathf.Atan2(IntersectionPos.y, IntersectionPos.x) / Mathf.PI * 180f + 90f;
						PointArrowButton[k].transform.localRotation = Quaternion.Euler(0, 0, angle);
						
						PointArrowName[k].transform.localRotation = Quaternion.Euler(0, 0, -angle);

						
						if (j == 0 ) 
						{
							//Left Line
							LeftLinePlayerIndex[LeftLinePlayerCounter] = k;
							LeftLinePlayerCounter++;
						}
						else if (j == 1 ) 
						{
							//Top Line
							TopLinePlayerIndex[TopLinePlayerCounter] = k;
							TopLinePlayerCounter++;
						}
						else if (j == 2 ) 
						{
							//Right Line
							RightLinePlayerIndex[RightLinePlayerCounter] = k;
							RightLinePlayerCounter++;
						}
						else if (j == 3 ) 
						{
							//Bottom Line
							BottomLinePlayerIndex[BottomLinePlayerCounter] = k;
							BottomLinePlayerCounter++;
						}
						
						
						
						i++;
						
						break;
						
					}
					
				}
		
			}	
		
		}

		// Reads the arrow positions written above, so it must run after the loop.
		if (bCheckOverlapAndRePosition)
		{
			//margin 70
			CheckOverlapAndRePosition();
		}
	}
	
	float GetRePositionY(int line, int i, int j, ref int retIndex)
	{
		float diff = Mathf.Abs(PointArrowButton[i].transform.localPosition.x - PointArrowButton[j].transform.localPosition.x);
		
		if (diff < 80.0f)
		{
			//overlap
			
			float distI = Vector2.Distance(Vector2.zero, new Vector2(PointArrowButton[i].transform.localPosition.x, PointArrowButton[i].transform.localPosition.y));
			float distJ = Vector2.Distance(Vector2.zero, new Vector2(PointArrowButton[j].transform.localPosition.x, PointArrowButton[j].transform.localPosition.y));
			
			
			if (distI >= distJ)
			{
				retIndex = j;
			}
			else
			{
				retIndex = i;
			}
						
			
			if (line == 0) 
			{
				return (Screen.height/2 - 107-70-70);
			}			
			
		}

		
		retIndex = -1;
		
		return 0.0f;
	}
	
	/// <summary>
	/// Replaces the recorded top-edge list with players 6, 7, 9 and 10, compares them pairwise, and
	/// moves each reported arrow to the returned y while keeping its x.
	/// </summary>
	void CheckOverlapAndRePosition()
	{
		TopLinePlayerCounter = 4;
		TopLinePlayerIndex[0] = 6;
		TopLinePlayerIndex[1] = 7;
		TopLinePlayerIndex[2] = 9;
		TopLinePlayerIndex[3] = 10;
		
		for(int i=0; i<TopLinePlayerCounter-1; i++)
		{
			for(int j=1; j<TopLinePlayerCounter; j++)
			{
				int I = TopLinePlayerIndex[i];
				int J = TopLinePlayerIndex[j];
				
				int retIndex = -1;
				float PositionY = GetRePositionY(0, I, J, ref retIndex);
				if ( retIndex != -1 )
				{
					PointArrowButton[retIndex].transform.localPosition = new Vector2(PointArrowButton[retIndex].transform.localPosition.x, PositionY);
				}
			}
			
		}
	}

    /// <summary>
    /// Returns the crossing of the segments p1-p2 and p3-p4. Vector2.zero means the lines are
    /// parallel (m is 0) or the point lies outside either segment's x or y span. No border edge
    /// passes through the origin, so a real crossing is never zero.
    /// </summary>
    Vector2 LinelineIntersection(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
    {
        float x, y;
        float x1, y1, x2, y2, x3, y3, x4, y4;
        /**
         * 선분 P1,P2는 점 x1,y1, x2,y2를 지나며 P3,P4는 점 x3,y3, x4,y4를 지나는 각각의 선분이다. 
         * 이때, 
         * 두직선의 교점을 구하는 공식은,
         * x = ( (x1*y2-y1*x2)*(x3-x4) - (x1-x2)*(x3*y4-y3*x4) ) / ( (x1-x2)*(y3-y4) - (y1-y2) * (x3-x4) )
         * y = ( (x1*y2-y1*x2)*(y3-y4) - (y1-y2)*(x3*y4-y3*x4) ) / ( (x1-x2)*(y3-y4) - (y1-y2) * (x3-x4) )
         * (단, 분모가 0인경우에는 평행하여 교점이 없음.) 
         */

        x1 = p1.x;
        x2 = p2.x;
        x3 = p3.x;
        x4 = p4.x;

        y1 = p1.y;
        y2 = p2.y;
        y3 = p3.y;
        y4 = p4.y;

        //분모 
        float m = (x1 - x2) * (y3 - y4) - (y1 - y2) * (x3 - x4);

        if (m == 0.0f)
        {
            return Vector2.zero;
        }

        float p = x1 * y2 - y1 * x2;
        float q = x3 * y4 - y3 * x4;

        x = (p * (x3 - x4) - (x1 - x2) * q) / m;
        y = (p * (y3 - y4) - (y1 - y2) * q) / m;

        if ((x < Mathf.Min(x1, x2)) || (x > Mathf.Max(x1, x2)) || (x < Mathf.Min(x3, x4)) || (x > Mathf.Max(x3, x4)))
            return Vector2.zero;

        if ((y < Mathf.Min(y1, y2)) || (y > Mathf.Max(y1, y2)) || (y < Mathf.Min(y3, y4)) || (y > Mathf.Max(y3, y4)))
            return Vector2.zero;

        return new Vector2(x, y);
    }
	
	/// <summary>
	/// Must run before any update. It finds the scene object named PointArrowButton, labels it for
	/// player 0, and clones it for players 1 to 10 under the same parent. Each clone is hidden and
	/// told its index so its message component can report taps. Show, Hide and the update loop read
	/// every slot.
	/// </summary>
	public void Initialize()
	{
		PointArrowButton = new GameObject[MaxPlayer];
		PointArrowName = new GameObject[MaxPlayer];
		
		UILabel uiLabel = null;
        PointArrowButton[0] = GameObject.Find("PointArrowButton") as GameObject;
		if (PointArrowButton[0] != null)
		{
			//set the first button
			uiLabel = PointArrowButton[0].transform.FindChild("PlayerName").GetComponent<UILabel>();
			PointArrowName[0] = uiLabel.gameObject;
			uiLabel.text = GameManager.Instance.m_MiniMapPlay.player[0].playerInfo.tableOriginCardInfo.targetName;
			PointArrowButtonMessage ptm = PointArrowButton[0].GetComponent<PointArrowButtonMessage>();
			if (ptm != null) 
			{
				ptm.SetButtonIndex(0);
			}
			
			//create the other buttons
			for(int i=1; i<MaxPlayer; i++)
			{
				PointArrowButton[i] = Instantiate(PointArrowButton[0]) as GameObject;
				PointArrowButton[i].transform.localPosition = new Vector3(0, 0, 0);
				PointArrowButton[i].transform.parent = PointArrowButton[0].transform.parent;
				
				uiLabel = PointArrowButton[i].transform.FindChild("PlayerName").GetComponent<UILabel>();
				if (uiLabel != null) 
				{
					PointArrowName[i] = uiLabel.gameObject;
					uiLabel.text = GameManager.Instance.m_MiniMapPlay.player[i].playerInfo.tableOriginCardInfo.targetName;
				}
				
				ptm = PointArrowButton[i].GetComponent<PointArrowButtonMessage>();
				if (ptm != null) 
				{
					ptm.SetButtonIndex(i);
				}
				
				PointArrowButton[i].SetActive(false);
			}
		}
		
		LeftLinePlayerIndex = new int[MaxPlayer];
		TopLinePlayerIndex = new int[MaxPlayer];
		RightLinePlayerIndex = new int[MaxPlayer];
		BottomLinePlayerIndex = new int[MaxPlayer];
		
	
		
		bStartPoint = true;
	}
	
	public void Show()
	{
		for (int i=0; i<MaxPlayer; i++) 
		{
			PointArrowButton[i].SetActive( true );
		}
	}

	public void Hide()
	{
		for (int i=0; i<MaxPlayer; i++) 
		{
			PointArrowButton[i].SetActive( false );
		}
	}
	
	public void Stop()
	{
		bStartPoint = false;
		Hide();
	}
	
	public void Resume()
	{
		bStartPoint = true;
		Show();	
	}
	
	public void Hide(int index)
	{
	}
	
	/// <summary>
	/// Called by a tapped arrow with its player index. Only in touch mode, for indices 0 to 10, and
	/// while an own-team player holds the ball does it order that holder to pass.
	/// </summary>
	public void PassToOtherPlayer(int index)
	{
        if (ZoomCameraController.controllMode != ZoomCameraController.ControllMode.TOUCH_MODE)
		{
			return;
		}

		if (0 <= index && index < MaxPlayer )
		{
			Player ownerPlayer = GameManager.Instance.m_MiniMapPlay.ball.owner;
			if (ownerPlayer != null && ownerPlayer.bMyTeam == true)
			{
				Player otherPlayer = GameManager.Instance.m_MiniMapPlay.player[index];

				ownerPlayer.Attack_Pass(otherPlayer, false, false, false, false, Vector3.zero, false, false, new Vector3());
				
			}
		}
		
		
	}
	
	/// <summary>
	/// Hides all arrows only on a change from shown to not shown; turning it on leaves the next
	/// update to place the arrows.
	/// </summary>
	public void SetShow(bool bSet)
	{
		if (bShow)
		{
			if (!bSet)
			{
				Hide();
			}
		}
		
		bShow = bSet;
	}
}
