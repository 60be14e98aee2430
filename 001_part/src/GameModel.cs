// Skeleton: only the members the build needs; issue 5 fills it.
using UnityEngine;

public class GameModel : MonoBehaviour
{
	public static GameModel instance;
	public static bool isGamePaused;
	public bool SkipUpdate;
	public bool isShowingManualField;
	private int action;

	protected virtual void Awake()
	{
		instance = this;
	}

	public virtual int GetAction()
	{
		return action;
	}

	public virtual void UpdateAction(int newAction)
	{
		action = newAction;
	}

	public virtual void AgainToGamePauseScreen()
	{
	}

	public virtual void PlayCommentarySound(string sound)
	{
	}

	public virtual void ShowBattingScoreCard()
	{
	}

	public virtual void AnimationCompleted()
	{
	}

	public virtual void destroyFireWorks()
	{
	}

	public virtual void GameQuitted()
	{
	}
}
