// The wait message: Prefabs/26_WaitTime, up while a game-server request runs.
using UnityEngine;

/// <summary>
/// Its caller removes it when the reply is in, or, after a login, ChallengeLogin.showChallenges and
/// the integrator's responses through the instance.
/// </summary>
public class WaitTime : MonoBehaviour
{
	public static WaitTime instance;

	public SpriteText DisplayText;

	protected virtual void Awake()
	{
		instance = this;
	}

	public virtual void updateText(string text)
	{
		DisplayText.Text = text;
	}

	public virtual void HideMe()
	{
		Destroy(gameObject);
	}
}
