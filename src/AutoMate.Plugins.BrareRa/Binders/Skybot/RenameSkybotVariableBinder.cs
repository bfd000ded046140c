namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
	using Exceptions;

	public class RenameSkybotVariableBinder : SessionBinder
	{
		private const string PVariableName = "VariableName";
		private string _VariableName;
		public string VariableName {
			get { return _VariableName; }
			set { _VariableName = value; RaisePropertyChanged(PVariableName); }
		}
	
		private const string PNewVariableName = "NewVariableName";
		private string _NewVariableName;
		public string NewVariableName {
			get { return _NewVariableName; }
			set { _NewVariableName = value; RaisePropertyChanged(PNewVariableName); }
		}
		
		public string RVariableName {
			get {
				if (string.IsNullOrWhiteSpace(VariableName)) throw new MissingRequiredParameterException(PVariableName);
				return VariableName;
			}
		}
		
		public string RNewVariableName {
			get {
				if (string.IsNullOrWhiteSpace(NewVariableName)) throw new MissingRequiredParameterException(PNewVariableName);
				return NewVariableName;
			}
		}

		public override void Load(AmlParam p, IContext context)
		{
			base.Load(p, context);
			VariableName = p.GetString(PVariableName);
			NewVariableName = p.GetString(PNewVariableName);
		}

		public override void Save(AmlParam p, IContext context)
		{
			base.Save(p, context);
			p.Set(PVariableName, VariableName);
			p.Set(PNewVariableName, NewVariableName);
		}
	}
}
