/*
 * Shows a grade as a number one higher than the value passed in, so grade 0 reads 1. Next to it
 * sits a star sprite whose style, position and size depend on the grade band.
 */
using UnityEngine;

public class GradeIconForAttendance : MonoBehaviour {

	public UILabel label;
	public UISprite sprite;

	public void SetGradeIcon(int grade) {
		SetLabel(grade);
		SetSprite(grade);
	}

	void SetLabel(int grade) {
		label.text = (grade+1).ToString();
	}
	
	void SetSprite(int grade) {
		Transform tr = sprite.transform;
		// Grades 0–4 use star A at scale 40. Grades 5–6 use star B and 7–9 use star C, both at
		// scale 60 and lowered slightly. Any other value leaves the sprite unchanged.
		switch(grade) {
		case 0:
		case 1:
		case 2:
		case 3:
		case 4:
			sprite.spriteName = "Card_icon_star_A";
			tr.localPosition = Vector3.zero;
			tr.localScale = new Vector3(40,40,1);
			break;
		case 5:
		case 6:
			sprite.spriteName = "Card_icon_star_B";
			tr.localPosition = new Vector3(0,-5,0);
			tr.localScale = new Vector3(60,60,1);
			break;
		case 7:
		case 8:
		case 9:
			sprite.spriteName = "Card_icon_star_C";
			tr.localPosition = new Vector3(0,-3,0);
			tr.localScale = new Vector3(60,60,1);
			break;
		default:
			break;
		}
	}
}
