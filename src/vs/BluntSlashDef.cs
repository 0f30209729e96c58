/*
 * Shows one of five grade markers for a part's defence, choosing slash or blunt defence by a flag;
 * a lower defence gives an earlier letter.
 */
using UnityEngine;

public class BluntSlashDef : MonoBehaviour {
	public const int GRADE_A = 90;
	public const int GRADE_B = 100;
	public const int GRADE_C = 110;
	public const int GRADE_D = 120;

	private AbstractPartsData partsData;
	public GameObject gradeAObject;
	public GameObject gradeBObject;
	public GameObject gradeCObject;
	public GameObject gradeDObject;
	public GameObject gradeEObject;

	/// <summary>
	/// Set per instance, so one component shows slash defence and another shows blunt defence for
	/// the same part.
	/// </summary>
	public bool isSlashGrade = true;
	
	public void setPartsData (AbstractPartsData partsData) {
		this.partsData = partsData;
		if(isSlashGrade){
			checkDefGrades(partsData.def_slash);
		}else{
			checkDefGrades(partsData.def_blunt);
		}
	}

	/// <summary>
	/// Thresholds are exclusive upper bounds checked in order, and exactly one marker stays active:
	/// below 90 shows A, 90–99 B, 100–109 C, 110–119 D, and 120 or more E. A defence of 105 fails
	/// the first two tests and shows C.
	/// </summary>
	private void checkDefGrades(int def){
		if(def < GRADE_A){
			gradeAObject.SetActiveRecursively(true);
			gradeBObject.SetActiveRecursively(false);
			gradeCObject.SetActiveRecursively(false);
			gradeDObject.SetActiveRecursively(false);
			gradeEObject.SetActiveRecursively(false);
		}else if(def < GRADE_B){
			gradeAObject.SetActiveRecursively(false);
			gradeBObject.SetActiveRecursively(true);
			gradeCObject.SetActiveRecursively(false);
			gradeDObject.SetActiveRecursively(false);
			gradeEObject.SetActiveRecursively(false);
		}else if(def < GRADE_C){
			gradeAObject.SetActiveRecursively(false);
			gradeBObject.SetActiveRecursively(false);
			gradeCObject.SetActiveRecursively(true);
			gradeDObject.SetActiveRecursively(false);
			gradeEObject.SetActiveRecursively(false);
		}else if(def < GRADE_D){
			gradeAObject.SetActiveRecursively(false);
			gradeBObject.SetActiveRecursively(false);
			gradeCObject.SetActiveRecursively(false);
			gradeDObject.SetActiveRecursively(true);
			gradeEObject.SetActiveRecursively(false);
		}
		else{
			gradeAObject.SetActiveRecursively(false);
			gradeBObject.SetActiveRecursively(false);
			gradeCObject.SetActiveRecursively(false);
			gradeDObject.SetActiveRecursively(false);
			gradeEObject.SetActiveRecursively(true);
		}
	}
}
