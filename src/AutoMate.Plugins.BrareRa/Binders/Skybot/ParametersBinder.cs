namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
	/// <summary>
	/// One row of a list step's filter: the field name and the value that the listed objects have.
	/// </summary>
	public class ParametersBinder
	{
		public string VariableNames { get; set; }
		public string VariableValues { get; set; }
	}

	/// <summary>
	/// A filter row of list_job.
	/// </summary>
	public class JobParametersBinder : ParametersBinder
	{
	}

	/// <summary>
	/// A filter row of list_agent.
	/// </summary>
	public class AgentParametersBinder : ParametersBinder
	{
	}
}
