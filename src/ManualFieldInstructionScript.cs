using UnityEngine;

/// <summary>
/// The manual field's instructions. OK lets the player place the fielders; once read they are not
/// shown again while the game runs (CONTROLLER.canShowManualInst).
/// </summary>
public class ManualFieldInstructionScript : MonoBehaviour
{
	public static ManualFieldInstructionScript instance;
	public UIButton OkBtn;

	protected virtual void Awake()
	{
		instance = this;
		OkBtn.SetValueChangedDelegate(delegate(IUIObject control) { closeInstructions(); });
	}

	public virtual void closeInstructions()
	{
		CONTROLLER.canShowManualInst = false;
		ManualField.instance.closeInstructions();
		ManualField.instance.initManualField("showButton");
		Destroy(gameObject);
	}
}
