/// <summary>
/// A text control whose text is looked up by key in the region's language.
/// </summary>
public class LanguageText : LanguageFontAdjust
{
	public string textKey;

	public override void Init()
	{
		base.Init();
		if (updateText && !string.IsNullOrEmpty(textKey))
			spriteText.Text = LanguageManager.GetText(textKey);
	}

	public void UpdateTextKey(string key)
	{
		textKey = key;
		Init();
	}
}
