namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
	/// <summary>
	/// rename_variable takes what clone_variable takes: the name and the new name.
	/// </summary>
	public class RenameSkybotVariableBinder : CloneSkybotVariableBinder
	{
	}
}
