namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
	/// <summary>
	/// list_running_job_suite takes what list_running_job takes: the result dataset.
	/// </summary>
	public class ListRunningSkybotJobSuiteBinder : ListRunningSkybotJobBinder
	{
	}
}
