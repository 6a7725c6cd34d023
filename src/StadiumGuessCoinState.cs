/*
 * Waits for the coin-toss result, then records whether the user attacks first, swaps the coin UI
 * for the prepare UI with a fade and moves the stadium to the prepare state.
 */
using UnityEngine;

public class StadiumGuessCoinState : State<Stadium>
{
	private static StadiumGuessCoinState instance;
	
	private StadiumGuessCoinState()
	{
		
	}
	
	public static StadiumGuessCoinState getInstance()
	{
		if(instance == null)
		{
			instance = new StadiumGuessCoinState();
		}
		
		return instance;
	}
	
	public override void enter (Stadium owner)
	{
		owner.currentStateText.text = "State: Guess Coin";
	}
	
	public override void update (Stadium owner, float deltaTime)
	{
		if(owner.isGuessOver)
		{
			if(owner.guessResult)
			{
				owner.isUserFirstOffensive = true;
			}
			else
			{
				owner.isUserFirstOffensive = false;
			}
			
			MonoInstance<UIGuessCoinCreator>.instance.creator.willDestroy = true;
			MonoInstance<UIController>.instance.changeUI(MonoInstance<UIPrepareCreator>.instance, UIChangeType.FADE);
			owner.stateMachine.changeState(StadiumPrepareState.getInstance());
			// Clearing the flag keeps a later return to this state from acting on the old result.
			owner.isGuessOver = false;
		}
	}
}
