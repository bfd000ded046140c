using R = AutoMate.Resources.Plugins.BrareRa.R;

namespace AutoMate.Plugins.BrareRa.Exceptions
{
	/// <summary>
	/// A step leaves out a parameter that its activity needs.
	/// </summary>
	public class MissingRequiredParameterException : AutoMateException
	{
		public MissingRequiredParameterException(string parameterName)
			: base(string.Format(R.MissingRequiredParameter, parameterName))
		{
		}
	}
}
