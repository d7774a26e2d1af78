/*
 * Decides whether a shot or lob strikes a goal post or crossbar, and prepares pass state and pass
 * bounces. CheckBounceGoalPost rolls percentages from GameManager.Instance.fm. It takes an
 * automatic path when user control mode is off or the shooter is not on bMyTeam, and otherwise a
 * manual path keyed on how close destXZ.z lands to a post. On a hit it writes
 * bounceGoalPostDestPos and bounceGoalPostAfterDir, sometimes moves destXZ onto a post, and
 * returns which post or bar and which side was struck. SetPassBaseInfo hands the ball from owner
 * to passer and records the pass kind, and StartPassBounce bounces only passes that are long
 * enough.
 */
using UnityEngine;

public partial class Ball
{
	/// <summary>
	/// Returns NONE for any state other than SHOOT or LOBBING_SHOOT, and whenever no roll succeeds;
	/// in those cases bounceGoalPostDestPos, bounceGoalPostAfterDir and destXZ keep whatever they
	/// held before.
	/// </summary>
	private BounceGoalPostType CheckBounceGoalPost()
	{
		if (this.eState != BallState.SHOOT && this.eState != BallState.LOBBING_SHOOT)
		{
			return BounceGoalPostType.NONE;
		}

		FormulaValue flm = GameManager.Instance.fm;
		Vector3 leftPostPos = Vector3.zero;
		Vector3 rightPostPos = Vector3.zero;

		// The sign of destXZ.x picks the goal. Both posts sit on that goal line at x =
		// ±fieldHalfSizeX, with leftPostPos at +goalPostHalfSizeZ and rightPostPos at
		// -goalPostHalfSizeZ.
		if (destXZ.x < 0)
		{
			leftPostPos = new Vector3(-fieldHalfSizeX.v,0,goalPostHalfSizeZ.v);
			rightPostPos = new Vector3(-fieldHalfSizeX.v,0,-goalPostHalfSizeZ.v);
		}
		else
		{
			leftPostPos = new Vector3(fieldHalfSizeX.v,0,goalPostHalfSizeZ.v);
			rightPostPos = new Vector3(fieldHalfSizeX.v,0,-goalPostHalfSizeZ.v);
		}

		BounceGoalPostType retType = BounceGoalPostType.NONE;

		if (!ZoomCameraController.IsUserControllMode() || this.shooter.bMyTeam == false)
		{
			// 자동모드
			if (this.shootResult == false && Random.Range(0.0f, 100.0f) < flm._105102)
			{
				// This is a missed shot that hits the frame with probability _105102 percent. A
				// plain SHOOT always goes to a post; a lob reaches a post only with probability
				// _105103 percent and otherwise falls to the crossbar branches.
				if (this.eState == BallState.SHOOT || Random.Range(0.0f, 100.0f) < flm._105103)
				{
					// A coin flip picks the +z post (this branch) or the -z post (else branch).
					if (Random.Range(0, 100) >= 50)
					{
						// 왼쪽 상단 포스트 맞고 튀는 부분.
						if (this.destXZ.x < 0)
						{
							// 각도 정하기.
							this.bounceGoalPostAfterDir = Quaternion.Euler(0, -Random.Range(0, flm._105112), 0) * new Vector3(0, 0, -1);

							// 방향에 따른 리턴타입 정하기
							if (this.bounceGoalPostAfterDir.x < 0)
							{
								// A yaw of θ turns (0,0,-1) into x = -sin θ. Here θ = -a, so x =
								// sin a; for example, a = 30 gives x = 0.5, which is not below
								// zero, so the result is LEFT_TOP_INSIDE. Only a negative x,
								// heading past the -x goal line, gives OUTSIDE.
								retType = BounceGoalPostType.LEFT_TOP_OUTSIDE;
							}
							else
							{
								retType = BounceGoalPostType.LEFT_TOP_INSIDE;
							}
						}
						else
						{
							// 각도 정하기.
							this.bounceGoalPostAfterDir = Quaternion.Euler(0, Random.Range(0, flm._105112), 0) * new Vector3(0, 0, -1);

							// 방향에 따른 리턴타입 정하기
							if (this.bounceGoalPostAfterDir.x > 0)
							{
								// At the +x goal the yaw sign flips and OUTSIDE means x > 0, again
								// heading past the goal line.
								retType = BounceGoalPostType.RIGHT_TOP_OUTSIDE;
							}
							else
							{
								retType = BounceGoalPostType.RIGHT_TOP_INSIDE;
							}
						}

						// The ball's target moves onto the +z post itself. bounceGoalPostDestPos
						// then steps 0.1 toward the field centre: +0.1 at the -x goal and -0.1 at
						// the +x goal.
						this.destXZ = leftPostPos;
						this.bounceGoalPostDestPos = this.destXZ;

						// X좌표는 0.1(10 Cm) 만큼 이동시켜야 판정이 문제가 없음.
						if (this.bounceGoalPostDestPos.x < 0)
						{
							this.bounceGoalPostDestPos += new Vector3(0.1f, 0, 0);
						}
						else
						{
							this.bounceGoalPostDestPos += new Vector3(-0.1f, 0, 0);
						}
					}
					else
					{
						// 오른쪽 상단 포스트 맞고 튀는 부분.
						if (this.destXZ.x < 0)
						{
							// 각도 정하기.
							this.bounceGoalPostAfterDir = Quaternion.Euler(0, Random.Range(0, flm._105112), 0) * new Vector3(0, 0, 1);

							// 방향에 따른 리턴타입 정하기
							if (this.bounceGoalPostAfterDir.x < 0)
							{
								retType = BounceGoalPostType.LEFT_BOTTOM_OUTSIDE;
							}
							else
							{
								retType = BounceGoalPostType.LEFT_BOTTOM_INSIDE;
							}
						}
						else
						{
							// 각도 정하기.
							this.bounceGoalPostAfterDir = Quaternion.Euler(0, -Random.Range(0, flm._105112), 0) * new Vector3(0, 0, 1);

							// 방향에 따른 리턴타입 정하기
							if (this.bounceGoalPostAfterDir.x > 0)
							{
								retType = BounceGoalPostType.RIGHT_BOTTOM_OUTSIDE;
							}
							else
							{
								retType = BounceGoalPostType.RIGHT_BOTTOM_INSIDE;
							}
						}

						// This mirrors the +z post case, with base direction (0,0,1), swapped yaw
						// signs and the -z post as target.
						this.destXZ = rightPostPos;
						this.bounceGoalPostDestPos = this.destXZ;

						// X좌표는 0.1(10 Cm) 만큼 이동시켜야 판정이 문제가 없음.
						if (this.bounceGoalPostDestPos.x < 0)
						{
							this.bounceGoalPostDestPos += new Vector3(0.1f, 0, 0);
						}
						else
						{
							this.bounceGoalPostDestPos += new Vector3(-0.1f, 0, 0);
						}
					}
				}
				else if (Random.Range(0.0f, 100.0f) < flm._105110)
				{
					// A crossbar hit keeps destXZ where the shot was aimed; only the goal side
					// chooses the type. The inside variant has probability _105110 percent.
					if (this.destXZ.x < 0)
					{
						retType = BounceGoalPostType.LEFT_CROSS_INSIDE;
					}
					else
					{
						retType = BounceGoalPostType.RIGHT_CROSS_INSIDE;
					}

					this.bounceGoalPostDestPos = this.destXZ;

					// 크로스 바에 맞고 나오는건 방향을 결정해줘야한다.
					this.bounceGoalPostAfterDir = new Vector3(this.shootStartPos.x, this.shootStartPos.y, this.shootStartPos.z + (this.bounceGoalPostDestPos.z - this.shootStartPos.z) * 2);
					// Subtracting gives (start.x - dest.x, start.y - dest.y, dest.z - start.z): x
					// and y head back toward the shooter while z keeps the shot's sideways drift.
					// For example, start (-20,0,5) and dest (-30,0,2) give a mirror point of
					// (-20,0,-1) and a direction of (10,0,-3) before normalising.
					this.bounceGoalPostAfterDir -= this.bounceGoalPostDestPos;
					this.bounceGoalPostAfterDir.Normalize();

					// X좌표는 0.1(10 Cm) 만큼 이동시켜야 판정이 문제가 없음.
					if (this.bounceGoalPostDestPos.x < 0)
					{
						this.bounceGoalPostDestPos += new Vector3(0.1f, 0, 0);
					}
					else
					{
						this.bounceGoalPostDestPos += new Vector3(-0.1f, 0, 0);
					}
				}
				else
				{
					// outside
					if (this.destXZ.x < 0)
					{
						retType = BounceGoalPostType.LEFT_CROSS_OUTSIDE;
					}
					else
					{
						retType = BounceGoalPostType.RIGHT_CROSS_OUTSIDE;
					}

					this.bounceGoalPostDestPos = this.destXZ;
					// An outside crossbar hit keeps travelling along the shot line from
					// shootStartPos, including any height difference, and the result is
					// normalised.
					this.bounceGoalPostAfterDir = this.destXZ - this.shootStartPos;
					this.bounceGoalPostAfterDir.Normalize();

					// X좌표는 0.1(10 Cm) 만큼 이동시켜야 판정이 문제가 없음.
					if (this.bounceGoalPostDestPos.x < 0)
					{
						this.bounceGoalPostDestPos += new Vector3(0.1f, 0, 0);
					}
					else
					{
						this.bounceGoalPostDestPos += new Vector3(-0.1f, 0, 0);
					}
				}
			}
			else if(this.shootResult == true && Random.Range(0.0f, 100.0f) < flm._105101)
			{
				// This is a scoring shot that goes in off a post with probability _105101 percent.
				// The shooter's position is flattened so that only the XZ angle counts.
				Vector3 shooterPos = this.shooter.transform.localPosition;
				shooterPos.y = 0;
				
				int shootIndex = 0;
				
				// If the shooter is beyond the +z post and within _105113 degrees of the +z axis
				// as seen from that post (dot ≥ cosine), index 1 results. For example, with
				// _105113 = 30 the threshold is cos 30° ≈ 0.866.
				if (this.shooter.transform.localPosition.z > this.goalPostHalfSizeZ.v)
				{
					float angleValue = Vector3.Dot(new Vector3(0, 0, 1), (shooterPos - leftPostPos).normalized);
					if (angleValue >= Mathf.Cos(flm._105113 / 180.0f * Mathf.PI))
					{
						shootIndex = 1;
					}
				}
				else if (this.shooter.transform.localPosition.z < -this.goalPostHalfSizeZ.v)
				{
					float angleValue = Vector3.Dot(new Vector3(0, 0, -1), (shooterPos - rightPostPos).normalized);
					if (angleValue >= Mathf.Cos(flm._105113 / 180.0f * Mathf.PI))
					{
						shootIndex = 2;
					}
				}

				// A shooter outside both angle cones gets a 50/50 pick.
				if (shootIndex == 0)
				{
					if (Random.Range(0, 100) < 50)
					{
						shootIndex = 1;
					}
					else
					{
						shootIndex = 2;
					}
				}
				
				// Index 1 strikes the -z post (rightPostPos) and goes in; index 2 strikes the +z
				// post.
				if (shootIndex == 1)
				{
					if (this.destXZ.x < 0)
					{
						retType = BounceGoalPostType.LEFT_BOTTOM_INSIDE;
					}
					else
					{
						retType = BounceGoalPostType.RIGHT_BOTTOM_INSIDE;
					}
					
					this.destXZ = rightPostPos;
					
					this.bounceGoalPostDestPos = this.destXZ;
					
					// dest is the flattened unit vector from the post back toward the shot start,
					// and the value named radian holds its angle in degrees from +z.
					Vector3 dest = this.shootStartPos - this.bounceGoalPostDestPos;
					dest.y = 0;
					float destLength = dest.magnitude;
					dest.Normalize();
					
					Vector3 positiveVector = new Vector3(0, 0, 1);
					
					// 각도 구하기.
					float radian = Mathf.Acos(Vector3.Dot(dest, positiveVector)) * 180 / Mathf.PI;
					
					// For example, with radian = 40 and _105111 = 60, the random extra is in
					// [0,20], so pass_angle falls between 41 and 61. Rotating dest by that swings
					// it 1 to 21 degrees past the goal-line axis. The cap of 88 keeps the final
					// offset at 89 degrees or less.
					float pass_angle = radian + 1 + Random.Range(0, Mathf.Min(88, Mathf.Max(0, flm._105111 - radian)));
					
					// destXZ now holds the post, which has the same x sign as before, so this
					// still selects the goal. The sign turns the rebound toward that goal's side
					// of the axis.
					if (this.destXZ.x < 0)
					{
						this.bounceGoalPostAfterDir = Quaternion.Euler(0, -pass_angle, 0) * dest;
					}
					else
					{
						this.bounceGoalPostAfterDir = Quaternion.Euler(0, pass_angle, 0) * dest;
					}
					
				}
				else if (shootIndex == 2)
				{
					// This mirrors index 1 for the +z post, using reference (0,0,-1) and swapped
					// rotation signs.
					if (this.destXZ.x < 0)
					{
						retType = BounceGoalPostType.LEFT_TOP_INSIDE;
					}
					else
					{
						retType = BounceGoalPostType.RIGHT_TOP_INSIDE;
					}
					
					this.destXZ = leftPostPos;
					
					this.bounceGoalPostDestPos = this.destXZ;
					
					Vector3 dest = this.shootStartPos - this.bounceGoalPostDestPos;
					dest.y = 0;
					float destLength = dest.magnitude;
					dest.Normalize();
					
					Vector3 positiveVector = new Vector3(0, 0, -1);
					
					// 각도 구하기.
					float radian = Mathf.Acos(Vector3.Dot(dest, positiveVector)) * 180 / Mathf.PI;
					
					float pass_angle = radian + 1 + Random.Range(0, Mathf.Min(88, Mathf.Max(0, flm._105111 - radian)));
					
					if (this.destXZ.x < 0)
					{
						this.bounceGoalPostAfterDir = Quaternion.Euler(0, pass_angle, 0) * dest;
					}
					else
					{
						this.bounceGoalPostAfterDir = Quaternion.Euler(0, -pass_angle, 0) * dest;
					}					
				}
			}
		}
		else
		{
			// 수동모드
			// 슛을 실패했을때 튐.
			if (this.shootResult == false && Random.Range(0.0f, 100.0f) < flm._105102)
			{
				// This is a missed shot in manual mode with probability _105102 percent. The band
				// widths are _105109 metres scaled by Ball.oneMeter.
				Vector3 dest = this.destXZ;	// 튕겨야 하는 최종 지점.

				int shootIndex = 0;

				// 인아웃 존에 탄 경우
				if (this.destXZ.z < this.goalPostHalfSizeZ.v && this.destXZ.z > this.goalPostHalfSizeZ.v - flm._105109 * Ball.oneMeter.v
					|| this.destXZ.z > -this.goalPostHalfSizeZ.v && this.destXZ.z < (-this.goalPostHalfSizeZ.v) + flm._105109 * Ball.oneMeter.v)
				{
					// destXZ.z lies within the band just inside either post. A SHOOT always takes
					// index 1 (post); a lob takes index 1 with probability _105107 percent and
					// otherwise index 2 (crossbar).
					if (this.eState == BallState.SHOOT || (Random.Range(0.0f, 100.0f) < flm._105107))
					{
						shootIndex = 1;
					}
					else
					{
						shootIndex = 2;
					}
				}
				else if (this.eState == BallState.LOBBING_SHOOT && (this.destXZ.z < this.goalPostHalfSizeZ.v && this.destXZ.z > -this.goalPostHalfSizeZ.v))
				{
					// A lob landing between the posts but outside the inner bands goes to the
					// crossbar.
					shootIndex = 2;
				}
				// 인아웃 존에 탄 경우.
				else if (this.destXZ.z < this.goalPostHalfSizeZ.v + flm._105109 * Ball.oneMeter.v && this.destXZ.z > this.goalPostHalfSizeZ.v - flm._105109 * Ball.oneMeter.v
					|| this.destXZ.z > -this.goalPostHalfSizeZ.v - flm._105109 * Ball.oneMeter.v && this.destXZ.z < (-this.goalPostHalfSizeZ.v) + flm._105109 * Ball.oneMeter.v)
				{
					// 포스트 방향쪽에 맞을 가능성이 더 높고, 크로스바에 맞을 가능성이 더 노승.
					shootIndex = 1;
				}

				// The previous test spans ±band around each post, but its inner half was already
				// caught above, so it effectively handles shots just wide of a post. A non-lob
				// shot landing between the posts outside the bands stays at index 0 and never
				// hits. Index 1 then needs a further _105105 percent roll, and index 2 a _105106
				// percent roll.
				if (shootIndex == 1 && Random.Range(0.0f, 100.0f) < flm._105105)
				{
					// 포스트에 맞음.
					if (this.destXZ.z < this.goalPostHalfSizeZ.v + flm._105109 * Ball.oneMeter.v && this.destXZ.z > this.goalPostHalfSizeZ.v - flm._105109 * Ball.oneMeter.v)
					{
						// 왼쪽 상단 포스트 맞고 튀는 부분.
						if (this.destXZ.x < 0)
						{
							// 각도 정하기.
							this.bounceGoalPostAfterDir = Quaternion.Euler(0, -Random.Range(0, flm._105112), 0) * new Vector3(0, 0, -1);

							// 방향에 따른 리턴타입 정하기
							if (this.bounceGoalPostAfterDir.x < 0)
							{
								// This is reached when destXZ.z lies within ±_105109 metres of the
								// +z post; otherwise the -z post below is used. The yaw and
								// INSIDE/OUTSIDE rules match the automatic path.
								retType = BounceGoalPostType.LEFT_TOP_OUTSIDE;
							}
							else
							{
								retType = BounceGoalPostType.LEFT_TOP_INSIDE;
							}
						}
						else
						{
							// 각도 정하기.
							this.bounceGoalPostAfterDir = Quaternion.Euler(0, Random.Range(0, flm._105112), 0) * new Vector3(0, 0, -1);

							// 방향에 따른 리턴타입 정하기
							if (this.bounceGoalPostAfterDir.x > 0)
							{
								retType = BounceGoalPostType.RIGHT_TOP_OUTSIDE;
							}
							else
							{
								retType = BounceGoalPostType.RIGHT_TOP_INSIDE;
							}
						}

						this.destXZ = leftPostPos;
						this.bounceGoalPostDestPos = this.destXZ;

						// X좌표는 0.1(10 Cm) 만큼 이동시켜야 판정이 문제가 없음.
						if (this.bounceGoalPostDestPos.x < 0)
						{
							this.bounceGoalPostDestPos += new Vector3(0.1f, 0, 0);
						}
						else
						{
							this.bounceGoalPostDestPos += new Vector3(-0.1f, 0, 0);
						}
					}
					else
					{
						// 오른쪽 상단 포스트 맞고 튀는 부분.
						if (this.destXZ.x < 0)
						{
							// 각도 정하기.
							this.bounceGoalPostAfterDir = Quaternion.Euler(0, Random.Range(0, flm._105112), 0) * new Vector3(0, 0, 1);

							// 방향에 따른 리턴타입 정하기
							if (this.bounceGoalPostAfterDir.x < 0)
							{
								retType = BounceGoalPostType.LEFT_BOTTOM_OUTSIDE;
							}
							else
							{
								retType = BounceGoalPostType.LEFT_BOTTOM_INSIDE;
							}
						}
						else
						{
							// 각도 정하기.
							this.bounceGoalPostAfterDir = Quaternion.Euler(0, -Random.Range(0, flm._105112), 0) * new Vector3(0, 0, 1);

							// 방향에 따른 리턴타입 정하기
							if (this.bounceGoalPostAfterDir.x > 0)
							{
								retType = BounceGoalPostType.RIGHT_BOTTOM_OUTSIDE;
							}
							else
							{
								retType = BounceGoalPostType.RIGHT_BOTTOM_INSIDE;
							}
						}

						this.destXZ = rightPostPos;
						this.bounceGoalPostDestPos = this.destXZ;

						// X좌표는 0.1(10 Cm) 만큼 이동시켜야 판정이 문제가 없음.
						if (this.bounceGoalPostDestPos.x < 0)
						{
							this.bounceGoalPostDestPos += new Vector3(0.1f, 0, 0);
						}
						else
						{
							this.bounceGoalPostDestPos += new Vector3(-0.1f, 0, 0);
						}
					}
				}
				else if (shootIndex == 2 && Random.Range(0.0f, 100.0f) < flm._105106)
				{
					// 크로스바에 맞은 경우.
					// 크로스 바에 맞음.
					if (Random.Range(0.0f, 100.0f) < flm._105110)
					{
						// The crossbar split and its rebound directions are the same as on the
						// automatic path, with _105110 percent going inside.
						if (this.destXZ.x < 0)
						{
							retType = BounceGoalPostType.LEFT_CROSS_INSIDE;
						}
						else
						{
							retType = BounceGoalPostType.RIGHT_CROSS_INSIDE;
						}

						this.bounceGoalPostDestPos = this.destXZ;

						// 크로스 바에 맞고 나오는건 방향을 결정해줘야한다.
						this.bounceGoalPostAfterDir = new Vector3(this.shootStartPos.x, this.shootStartPos.y, this.shootStartPos.z + (this.bounceGoalPostDestPos.z - this.shootStartPos.z) * 2);
						this.bounceGoalPostAfterDir -= this.bounceGoalPostDestPos;
						this.bounceGoalPostAfterDir.Normalize();

						// X좌표는 0.1(10 Cm) 만큼 이동시켜야 판정이 문제가 없음.
						if (this.bounceGoalPostDestPos.x < 0)
						{
							this.bounceGoalPostDestPos += new Vector3(0.1f, 0, 0);
						}
						else
						{
							this.bounceGoalPostDestPos += new Vector3(-0.1f, 0, 0);
						}
					}
					else
					{
						// outside
						if (this.destXZ.x < 0)
						{
							retType = BounceGoalPostType.LEFT_CROSS_OUTSIDE;
						}
						else
						{
							retType = BounceGoalPostType.RIGHT_CROSS_OUTSIDE;
						}

						this.bounceGoalPostDestPos = this.destXZ;
						this.bounceGoalPostAfterDir = this.destXZ - this.shootStartPos;
						this.bounceGoalPostAfterDir.Normalize();

						// X좌표는 0.1(10 Cm) 만큼 이동시켜야 판정이 문제가 없음.
						if (this.bounceGoalPostDestPos.x < 0)
						{
							this.bounceGoalPostDestPos += new Vector3(0.1f, 0, 0);
						}
						else
						{
							this.bounceGoalPostDestPos += new Vector3(-0.1f, 0, 0);
						}
					}
				}
			}
			else if (this.shootResult == true && Random.Range(0.0f, 100.0f) < flm._105104)
			{
				// 슛에 성공했을 때 골포스트에 튐.
				if (this.destXZ.z < this.goalPostHalfSizeZ.v && this.destXZ.z > this.goalPostHalfSizeZ.v - flm._105108 * Ball.oneMeter.v
					|| this.destXZ.z > -this.goalPostHalfSizeZ.v && this.destXZ.z < (-this.goalPostHalfSizeZ.v) + flm._105108 * Ball.oneMeter.v)
				{
					// This is a scoring shot in manual mode with probability _105104 percent,
					// using bands of _105108 metres inside each post. The -z band is tested first,
					// so if both bands overlap, the -z post wins.
					if (this.destXZ.z > -this.goalPostHalfSizeZ.v && this.destXZ.z < (-this.goalPostHalfSizeZ.v) + flm._105108 * Ball.oneMeter.v)
					{
						if (this.destXZ.x < 0)
						{
							retType = BounceGoalPostType.LEFT_BOTTOM_INSIDE;
						}
						else
						{
							retType = BounceGoalPostType.RIGHT_BOTTOM_INSIDE;
						}

						this.destXZ = rightPostPos;
						
						this.bounceGoalPostDestPos = this.destXZ;

						Vector3 dest = this.shootStartPos - this.bounceGoalPostDestPos;
						dest.y = 0;
						float destLength = dest.magnitude;
						dest.Normalize();

						Vector3 positiveVector = new Vector3(0, 0, 1);

						// 각도 구하기.
						float radian = Mathf.Acos(Vector3.Dot(dest, positiveVector)) * 180 / Mathf.PI;

						float pass_angle = radian + 1 + Random.Range(0, Mathf.Min(88, Mathf.Max(0, flm._105111 - radian)));

						if (this.destXZ.x < 0)
						{
							this.bounceGoalPostAfterDir = Quaternion.Euler(0, -pass_angle, 0) * dest;
						}
						else
						{
							this.bounceGoalPostAfterDir = Quaternion.Euler(0, pass_angle, 0) * dest;
						}

					}
					else if (this.destXZ.z < this.goalPostHalfSizeZ.v && this.destXZ.z > this.goalPostHalfSizeZ.v - flm._105108 * Ball.oneMeter.v)
					{
						// This is the +z post counterpart, with reference (0,0,-1) and the
						// rotation signs reversed.
						if (this.destXZ.x < 0)
						{
							retType = BounceGoalPostType.LEFT_TOP_INSIDE;
						}
						else
						{
							retType = BounceGoalPostType.RIGHT_TOP_INSIDE;
						}

						this.destXZ = leftPostPos;
						
						this.bounceGoalPostDestPos = this.destXZ;

						Vector3 dest = this.shootStartPos - this.bounceGoalPostDestPos;
						dest.y = 0;
						float destLength = dest.magnitude;
						dest.Normalize();

						Vector3 positiveVector = new Vector3(0, 0, -1);

						// 각도 구하기.
						float radian = Mathf.Acos(Vector3.Dot(dest, positiveVector)) * 180 / Mathf.PI;

						float pass_angle = radian + 1 + Random.Range(0, Mathf.Min(88, Mathf.Max(0, flm._105111 - radian)));

						if (this.destXZ.x < 0)
						{
							this.bounceGoalPostAfterDir = Quaternion.Euler(0, pass_angle, 0) * dest;
						}
						else
						{
							this.bounceGoalPostAfterDir = Quaternion.Euler(0, -pass_angle, 0) * dest;
						}
					}
				}
			}
		}

		// The result is NONE when no roll or zone test succeeded.
		return retType;
	}

	/// <summary>
	/// This is the scale for metre-based tuning values. Distances in tuning are multiplied by it.
	/// </summary>
	//public static SecurityFloat oneMeter = 1.0f;	// built once: Ball.cs keeps 6.345 (the field is 698 x 434)

	public bool SetPassBaseInfo(bool crossPass, bool checkUsablePass = true)
	{
		// The flag is cleared first, so a refused pass returns false with bAssistBall left false.
		bAssistBall = false;

		if (owner != null)
		{
			// A refused pass returns before any ownership field changes.
			if(checkUsablePass && !owner.CheckUsablePass()) return false;

			// Hands the ball over: the owner becomes passer and lastPasser, loses bOwnBall, and is
			// recorded as the last player to touch the ball.
			passer = owner;
			lastPasser = passer;		// 현재 패스를 했으니까ㅡ
			owner.bOwnBall = false;
			ballLastTouchPlayer = owner;
		}

		// The kick-type flags are copied from passer. When owner is null, passer keeps whatever
		// value it already held.
		bFreeKickPass = passer.bFreeKicker;
		bKickOffPass = passer.bKickOffKicker;
		bCornerKickPass = passer.bCornerKicker;
		bThrowInPass = passer.bThrower;

		// 스로인이 시작할 때 핏~ 소리가 조금 늦게 남.
		if (bThrowInPass) { SoundManager.Instance.PlaySound(1033, 0.0f, 1.0f); }

		// 2점 드리블을 늦게 성공했을 경우 감점, 차감
		if (passer.teamShareDataInfo.ballOwnTime + 1.0f > MTime.time)
		{
			// For example, with ballOwnTime = 12.3 and MTime.time = 13.0, 13.3 > 13.0, so 10 is
			// deducted. Any pass within one second of gaining possession costs the team 10.
			passer.teamShareDataInfo.subPassValue -= 10.0f;
		}

		bCrossPass = crossPass;

		// assister is cleared and bAssistBall is set only on the success path.
		assister = null;
		bAssistBall = true;

		return true;
	}

	// SEQ, 바운스
	/// <summary>
	/// 패스를 위한 Bounce.
	/// </summary>
	public void StartPassBounce(float moveTime, float moveLength)
	{
		FormulaValue flm = GameManager.Instance.fm;

		// Passes shorter than _105833 metres, scaled by Ball.oneMeter, return without starting a
		// bounce.
		if (moveLength < flm._105833.v * Ball.oneMeter.v)
		{
			return;
		}

		// StartBounce receives a random value between _105831 and _105834, plus moveTime scaled by
		// _105832.
		StartBounce((float) Random.Range(flm._105831.v, flm._105834.v), moveTime * flm._105832.v, true);
	}


}
