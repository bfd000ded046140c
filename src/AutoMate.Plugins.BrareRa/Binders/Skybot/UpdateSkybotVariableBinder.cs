/*
 * Carries a step's VariableName and Value over SessionBinder's connection settings, copying both
 * between the properties and the AmlParam in Load and Save after the base call.
 */
namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
	using Exceptions;

	public class UpdateSkybotVariableBinder : SessionBinder
	{
		private const string PVariableName = "VariableName";
		private string _VariableName;
		public string VariableName {
			get { return _VariableName; }
			set { _VariableName = value; RaisePropertyChanged(PVariableName); }
		}
	
		private const string PValue = "Value";
		private string _Value;
		public string Value {
			get { return _Value; }
			set { _Value = value; RaisePropertyChanged(PValue); }
		}
		
		public string RVariableName {
			get {
				if (string.IsNullOrWhiteSpace(VariableName)) throw new MissingRequiredParameterException(PVariableName);
				return VariableName;
			}
		}
		
		/// <summary>
		/// Value is required like the name, so an empty or whitespace-only value fails here with
		/// "Value" instead of being returned.
		/// </summary>
		public string RValue {
			get {
				if (string.IsNullOrWhiteSpace(Value)) throw new MissingRequiredParameterException(PValue);
				return Value;
			}
		}

		public override void Load(AmlParam p, IContext context)
		{
			base.Load(p, context);
			VariableName = p.GetString(PVariableName);
			Value = p.GetString(PValue);
		}

		/// <summary>
		/// Saved unchecked, so a blank Value survives a save and fails only when RValue is read.
		/// </summary>
		public override void Save(AmlParam p, IContext context)
		{
			base.Save(p, context);
			p.Set(PVariableName, VariableName);
			p.Set(PValue, Value);
		}
	}
}
