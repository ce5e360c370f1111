/*
 * Shows the player's action buttons and a hint panel according to the level being played, and
 * makes a newly unlocked button stand out. Start runs CheckButtonStatus first, which switches on
 * each button whose unlock level has been passed. It then runs ButtonAnimation, which pulses and
 * tints red the button unlocked on the previous level, or the firing button on the firing level.
 * Every decision compares GameConstants.selectedLevel with the level numbers set on this
 * component.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ButtonController : MonoBehaviour {

    public GameObject punchButton;
    public GameObject jumpButton;
    public GameObject rollButton;
    public GameObject blockButton;
    public GameObject firingButton;

    /// <summary>
    /// On exactly this level the block button is hidden and a health-pickup hint is shown.
    /// </summary>
    public int healthLevel;
    /// <summary>
    /// Each of these is the last level on which its button stays hidden; the button appears from
    /// the next level on.
    /// </summary>
    public int punchButtonLevel;
    public int jumpButtonLevel;
    public int rollButtonLevel;
    public int blockButtonLevel;
    public int firingLevel;
    public Text buttonText;

   
	void Start () {
        CheckButtonStatus();
        ButtonAnimation();
	}
	
	void Update () {
		
	}

    /// <summary>
    /// A button is highlighted only on the level right after its unlock level. For example,
    /// jumpButtonLevel 3 highlights the jump button on level 4 by enabling its TransitionScale and
    /// tinting it red. When several checks match, the later one's hint text replaces the earlier
    /// one's.
    /// </summary>
    public void ButtonAnimation()
    {
        if(GameConstants.selectedLevel == jumpButtonLevel + 1)
        {          
            buttonText.transform.parent.gameObject.SetActive(true);          
            buttonText.text = "Use Jump and Dive button to dodge enemy";          
            jumpButton.GetComponent<TransitionScale>().enabled = true;
            jumpButton.GetComponent<Image>().color = Color.red;
        }
        if(GameConstants.selectedLevel == rollButtonLevel + 1)
        {
            buttonText.transform.parent.gameObject.SetActive(true);
            buttonText.text =  "Use Jump and Dive button to dodge enemy";
            rollButton.GetComponent<TransitionScale>().enabled = true;
            rollButton.GetComponent<Image>().color = Color.red;
        }
        if(GameConstants.selectedLevel == blockButtonLevel + 1)
        {
            buttonText.transform.parent.gameObject.SetActive(true);
            buttonText.text = "Use block button while enemy is attacking";
            blockButton.GetComponent<TransitionScale>().enabled = true;
            blockButton.GetComponent<Image>().color = Color.red;
        }      
        // The firing check uses equality with no +1. It hides the four melee buttons even when
        // CheckButtonStatus has just turned them on, so Start must call CheckButtonStatus first.
        if(GameConstants.selectedLevel == firingLevel)
        {
            punchButton.SetActive(false);
            jumpButton.SetActive(false);
            rollButton.SetActive(false);
            blockButton.SetActive(false);         
            firingButton.GetComponent<TransitionScale>().enabled = true;
            firingButton.GetComponent<Image>().color = Color.red;
        }
    }

    /// <summary>
    /// The test is strict, so punchButtonLevel 2 shows the punch button from level 3 onward. No
    /// button is switched off here except block, so any button not unlocked keeps the state the
    /// scene gives it.
    /// </summary>
    public void CheckButtonStatus()
    {
        if(GameConstants.selectedLevel > punchButtonLevel)
        {
            punchButton.SetActive(true);
        }
        if (GameConstants.selectedLevel > jumpButtonLevel)
        {
            jumpButton.SetActive(true);
        }
        if (GameConstants.selectedLevel > rollButtonLevel)
        {
            rollButton.SetActive(true);
        }
        if (GameConstants.selectedLevel > blockButtonLevel)
        {
            blockButton.SetActive(true);
        }       
        // The health level takes precedence over the block unlock, hiding block even when
        // selectedLevel is above blockButtonLevel.
        if(GameConstants.selectedLevel == healthLevel)
        {
            blockButton.SetActive(false);
            buttonText.transform.parent.gameObject.SetActive(true);
            buttonText.text = "Pick up health and use when your health is low";
        }     
    }   
}
