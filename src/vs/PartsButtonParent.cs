/*
 * Drives one entry in a parts list. It loads the part's icon texture and switches among four state
 * children (locked, new, opened, equipped), recording the state in a flag that other code reads
 * back with getFlag. Start hands this object to the PartsButton on the touch child, so a press can
 * reach the part data.
 */
using UnityEngine;

public class PartsButtonParent : MonoBehaviour {

	public const int PARTSBUTTON_LOCKED = 0;
	public const int PARTSBUTTON_NEW = 1;
	public const int PARTSBUTTON_OPENED = 2;
	public const int PARTSBUTTON_EQUIPPED = 3;
	
	public GameObject newButton;
	public GameObject openedButton;
	public GameObject equippedButton;
	public GameObject lockedButton;
	public GameObject touchDetectButton;

	public GameObject imageUIButtonObject;
	
	private AbstractPartsData partsData;
	/// <summary>
	/// Stays 0, the locked value, until one of the activate methods runs.
	/// </summary>
	private int flag;

	public SpriteText equippedIconText;
	public SpriteText newIconText;
	
	void Start () {
		touchDetectButton.GetComponent<PartsButton>().partsButtonParent = this; 
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void setPartsData(AbstractPartsData partsData){
		this.partsData = partsData;
		// The texture path is the directory for the part's type followed by its icon name.
		string resourceDirectory = AbstractPartsData.getTextureDirectory(partsData.getPartsType()) + partsData.getPartsIconName() ;
		Util.changeTexture(imageUIButtonObject , resourceDirectory);
		localizeTexts();
	}

	private void localizeTexts(){
		equippedIconText.Text = GameString.GetString("EquippedIconText");
		newIconText.Text = GameString.GetString("NewIconText");
	}
	
	public void activateNewButton(){
		openedButton.SetActiveRecursively(false);
		newButton.SetActiveRecursively(true);
		equippedButton.SetActiveRecursively(false);
		lockedButton.SetActiveRecursively(false);
		// Only the new state loops the animation on the child named NewIcon.
		newButton.transform.Find("NewIcon").gameObject.GetComponent<Animation>().wrapMode = WrapMode.Loop;
		imageUIButtonObject.GetComponent<UIButton>().Color = new Color(255,255,255,255);
		flag = PARTSBUTTON_NEW;
	}
	public void activateOpenButton(){
		openedButton.SetActiveRecursively(true);
		newButton.SetActiveRecursively(false);
		equippedButton.SetActiveRecursively(false);
		lockedButton.SetActiveRecursively(false);
		imageUIButtonObject.GetComponent<UIButton>().Color = new Color(255,255,255,255);
		flag = PARTSBUTTON_OPENED;
	}
	public void activateEquippedButton(){
		openedButton.SetActiveRecursively(false);
		newButton.SetActiveRecursively(false);
		equippedButton.SetActiveRecursively(true);
		lockedButton.SetActiveRecursively(false);
		imageUIButtonObject.GetComponent<UIButton>().Color = new Color(255,255,255,255);
		flag = PARTSBUTTON_EQUIPPED;
	}
	/// <summary>
	/// Besides showing the locked child, this tints the icon black, where the other states use
	/// white.
	/// </summary>
	public void activateLockedButton(){
		openedButton.SetActiveRecursively(false);
		newButton.SetActiveRecursively(false);
		equippedButton.SetActiveRecursively(false);
		lockedButton.SetActiveRecursively(true);
		imageUIButtonObject.GetComponent<UIButton>().Color = new Color(0,0,0,255);
		flag = PARTSBUTTON_LOCKED;
	}

	public int getFlag(){
		return flag;
	}
	public AbstractPartsData getPartsData(){
		return partsData;
	}


}
