/*
 * Shows a stats menu whose buttons each close the page and then, by index, return to the main menu
 * (0) or load and open the profile (1) or shame (2) prefab from Resources. Start enables the back
 * key and tags each button with its index as Data.
 */
using UnityEngine;
[System.Serializable]
public class StatsPage : MonoBehaviour
{
	public bool BackKeyEnable;
	public UIButton[] MenuBtns;
	protected void Start()
	{
		BackKeyEnable = true;
		addEventListener();
	}
	public void addEventListener()
	{
		for(int i = 0; i < MenuBtns.Length; i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
	}
	public void HideMe()
	{
		BackKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
	/// <summary>
	/// HideMe runs first, but Destroy is deferred to the end of the frame, so the code after it
	/// still runs. The new page is named after its prefab and placed at local position (0, 0, 1),
	/// set one axis at a time.
	/// </summary>
	public void MenuSelected(IUIObject Control)
	{
		UIButton Button = (UIButton)Control;
		GameObject prefab = null;
		GameObject tempGO = null;
		if(Button.Data != null)
		{
			HideMe();
			if((int)Button.Data == 0)
			{
				MainMenu.instance.ShowMe();
			}
			else if((int)Button.Data == 1)
			{
				prefab = (GameObject)Resources.Load("Prefabs/16_Profile");
				tempGO = (GameObject)Instantiate(prefab);
				tempGO.name = "16_Profile";
				Vector3 _pos = tempGO.transform.localPosition;
				_pos.x = 0;
				tempGO.transform.localPosition = _pos;
				 _pos = tempGO.transform.localPosition;
				_pos.y = 0;
				tempGO.transform.localPosition = _pos;
				 _pos = tempGO.transform.localPosition;
				_pos.z = 1;
				tempGO.transform.localPosition = _pos;
			}
			else if((int)Button.Data == 2)
			{
				prefab = (GameObject)Resources.Load("Prefabs/18_Shame");
				tempGO = (GameObject)Instantiate(prefab);
				tempGO.name = "18_Shame";
				Vector3 _pos = tempGO.transform.localPosition;
				_pos.x = 0;
				tempGO.transform.localPosition = _pos;
				 _pos = tempGO.transform.localPosition;
				_pos.y = 0;
				tempGO.transform.localPosition = _pos;
				 _pos = tempGO.transform.localPosition;
				_pos.z = 1;
				tempGO.transform.localPosition = _pos;
			}
		}
	}

}
