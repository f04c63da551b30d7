/// <summary>
/// A toggle button whose state labels are looked up by key in the region's language, the state
/// names being the keys.
/// </summary>
public class LanguageToogleButton : LanguageText
{
	protected UIStateToggleBtn button;

	public override void Init()
	{
		base.Init();
		for (int i = 0; i < button.states.Length && i < button.stateLabels.Length; i++)
			button.stateLabels[i] = LanguageManager.GetText(button.states[i]);
		button.SetToggleState(button.State);
	}

	protected override void FindReferences()
	{
		if (!button)
			button = GetComponent<UIStateToggleBtn>();
		if (!spriteText)
			spriteText = button.spriteText;
	}
}
