using System;

/// <summary>
/// A piece of interface text. Only one language is kept.
/// </summary>
[Serializable]
public class TranslableString
{
	public string value;

	public string Get () {
		return value;
	}
}
