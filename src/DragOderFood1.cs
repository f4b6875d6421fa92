/// <summary>
/// A finished dish or drink of the second restaurant. Serving the tutorial's dish ends that tutorial day.
/// </summary>
public class DragOderFood1 : DragOderFood {

	protected override void Served () {
		if (TutorialRes2.isTutorial && TutorialRes2.CurrentStep == 7)
			TutorialRes2.instance.FinishTutorial ("TutorialRes2Day1");
		else if (TutorialRes2.isTutorial && TutorialRes2.CurrentStep == 13)
			TutorialRes2.instance.FinishTutorial ("TutorialRes2Day2");
	}
}
