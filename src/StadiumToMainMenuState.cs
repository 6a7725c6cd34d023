/*
 * Exit toward the menu: entering only updates the state text and starts a UI fade to the next
 * scene with argument 0, and nothing is done on exit.
 */
using UnityEngine;

public class StadiumToMainMenuState : State<Stadium>
{
		private static StadiumToMainMenuState instance;

		public static StadiumToMainMenuState getInstance ()
		{
				if (instance == null) {
						instance = new StadiumToMainMenuState ();
				}

				return instance;
		}

		public override void enter (Stadium owner)
		{
				owner.currentStateText.text = "State: To Main Menu";
				MonoInstance<UIController>.instance.fadeToNextScene (0);
		}

		public override void exit (Stadium owner)
		{
		}
}
