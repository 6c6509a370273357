/// <summary>
/// Rejects names that contain a blocked token, or that end with a set suffix. It also rejects names
/// that start with that token and consist of one repeated character.
/// </summary>
internal static class NameSanitizer {
	public static bool TryNormalizeName(ref string name) {
		if (StringUtil.ContainsAny(name, new string[] { StringDecoder.GetString(28855894), StringDecoder.GetString(28888888) }) || (name.StartsWith(StringDecoder.GetString(28900188)) && System.Linq.Enumerable.Count<char>(System.Linq.Enumerable.Distinct<char>(name)) == 1 || name.EndsWith(StringDecoder.GetString(28900188)))) {
			return false;
		}
		// Stripping runs only after validation, so a stripped name is never checked again and may
		// come out empty.
		name = name.Replace(StringDecoder.GetString(28960117), string.Empty);
		name = name.Replace(StringDecoder.GetString(28897834), string.Empty);
		return true;
	}
}
