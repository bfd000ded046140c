/*
 * Carries a step's VariableName and ResultVariable over SessionBinder's connection settings. Load
 * reads both strings from the AmlParam after the base load, Save writes them after the base save,
 * and each setter raises a change under the AML key.
 */
namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
	using Exceptions;

	public class GetSkybotVariableBinder : SessionBinder
	{
		private const string PVariableName = "VariableName";
		private string _VariableName;
		public string VariableName {
			get { return _VariableName; }
			set { _VariableName = value; RaisePropertyChanged(PVariableName); }
		}
	
		private const string PResultVariable = "ResultVariable";
		private string _ResultVariable;
		public string ResultVariable {
			get { return _ResultVariable; }
			set { _ResultVariable = value; RaisePropertyChanged(PResultVariable); }
		}
		
		/// <summary>
		/// For VariableName " " this throws with "VariableName"; for " x " it returns " x "
		/// untrimmed.
		/// </summary>
		public string RVariableName {
			get {
				if (string.IsNullOrWhiteSpace(VariableName)) throw new MissingRequiredParameterException(PVariableName);
				return VariableName;
			}
		}
		
		public string RResultVariable {
			get {
				if (string.IsNullOrWhiteSpace(ResultVariable)) throw new MissingRequiredParameterException(PResultVariable);
				return ResultVariable;
			}
		}

		public override void Load(AmlParam p, IContext context)
		{
			base.Load(p, context);
			VariableName = p.GetString(PVariableName);
			ResultVariable = p.GetString(PResultVariable);
		}

		public override void Save(AmlParam p, IContext context)
		{
			base.Save(p, context);
			p.Set(PVariableName, VariableName);
			p.Set(PResultVariable, ResultVariable);
		}
	}
}
