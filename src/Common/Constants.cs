namespace Common.Constants {

	/// <summary>
	/// Gives the namespace named by the menu scripts' using lines a member; nothing in it is read.
	/// </summary>
	internal static class Constants {
	}
}
