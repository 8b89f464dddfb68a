/*
 * Shows the saved prestige rank and mission level as 1-based labels, each on two texts. The icon
 * stays hidden until the first prestige. NewPrestige raises and saves the rank, while
 * FirstPrestige only sets the first-prestige flag. Both animate the icon, play a sound and send
 * "GetPresPack" to the manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SetPrestigeType : MonoBehaviour {
	public Transform manager;
	public AudioSource piehit;
	public Image picon;
	public Text[] prestige;
	public Text[] level;
	// Use this for initialization
	void Start () {
		SetDefaults();
		int firstpreg = PlayerPrefs.GetInt("firstpreg");
		if(firstpreg == 0){
			picon.gameObject.SetActive(false);
		}
	}
	void SetDefaults(){
		int pregs = PlayerPrefs.GetInt("pregtype");
		// Sprite names use the stored 0-based value, while the labels add one: pregtype 2 loads
		// sprite 2 and shows "Prestige 3".
		picon.sprite = Resources.Load<Sprite>("textures/prestige/"+pregs);
		prestige[0].text = "Prestige "+(pregs+1);
		prestige[1].text = "Prestige "+(pregs+1);
		int missionid = PlayerPrefs.GetInt("missionid");
		level[0].text = "Lvl "+(missionid+1);
		level[1].text = "Lvl "+(missionid+1);
	}
	public void NewPrestige(){
		int pregs = PlayerPrefs.GetInt("pregtype");
		pregs++;
		PlayerPrefs.SetInt("pregtype",pregs);
		prestige[0].text = "Prestige "+(pregs+1);
		prestige[1].text = "Prestige "+(pregs+1);
		picon.gameObject.SetActive(true);
		picon.sprite = Resources.Load<Sprite>("textures/prestige/"+pregs);
		picon.SendMessage("PlayAnim");
		piehit.Play();
		manager.SendMessage("GetPresPack");
	}
	public void FirstPrestige(){
		PlayerPrefs.SetInt("firstpreg",1);
		picon.gameObject.SetActive(true);
		picon.SendMessage("PlayAnim");
		piehit.Play();
		manager.SendMessage("GetPresPack");
	}
}
