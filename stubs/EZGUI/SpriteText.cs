// Stand-in for EZ GUI's text control: it keeps its text, colour, font and size, and draws nothing.
using System.Text.RegularExpressions;
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class SpriteText : MonoBehaviour
{
	public string text = "";
	public float characterSize = 1;
	public float characterSpacing = 1;
	public float lineSpacing = 1.1f;
	public Color color = Color.white;
	public TextAsset font;

	static readonly Regex colorCodes = new Regex(@"RGBA\([^)]*\)|\[#[0-9A-Fa-f]{6,8}\]");

	public string Text
	{
		get { return text; }
		set
		{
			text = value == null ? "" : value;
			CalcSize();
		}
	}

	/// <summary>
	/// The text without its embedded colour codes.
	/// </summary>
	public string PlainText
	{
		get { return colorCodes.Replace(text, ""); }
	}

	void Awake()
	{
		GetComponent<MeshFilter>().sharedMesh = new Mesh();
		CalcSize();
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public void SetFont(TextAsset fontDef, Material fontMaterial)
	{
		font = fontDef;
		GetComponent<MeshRenderer>().sharedMaterial = fontMaterial;
		CalcSize();
	}

	public void SetLineSpacing(float spacing)
	{
		lineSpacing = spacing;
		CalcSize();
	}

	public void SetCharacterSize(float size)
	{
		characterSize = size;
		CalcSize();
	}

	/// <summary>
	/// Sizes the mesh to the text: half a character size per character, one line spacing per line.
	/// </summary>
	public void CalcSize()
	{
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter == null) return;
		if (filter.sharedMesh == null) filter.sharedMesh = new Mesh();
		string[] lines = PlainText.Split('\n');
		int longest = 0;
		foreach (string line in lines)
			longest = Mathf.Max(longest, line.Length);
		Vector3 size = new Vector3(longest * characterSize * 0.5f * characterSpacing, lines.Length * characterSize * lineSpacing, 0);
		filter.sharedMesh.bounds = new Bounds(Vector3.zero, size);
	}
}
