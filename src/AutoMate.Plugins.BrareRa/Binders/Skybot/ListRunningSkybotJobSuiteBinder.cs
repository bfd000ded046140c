namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
	using Exceptions;

	public class ListRunningSkybotJobSuiteBinder : SessionBinder
	{
		private const string PDataset = "ResultDataset";
		private string _Dataset;
		public string Dataset {
			get { return _Dataset; }
			set { _Dataset = value; RaisePropertyChanged(PDataset); }
		}
		
		public string RDataset {
			get {
				if (string.IsNullOrWhiteSpace(Dataset)) throw new MissingRequiredParameterException(PDataset);
				return Dataset;
			}
		}

		public override void Load(AmlParam p, IContext context)
		{
			base.Load(p, context);
			Dataset = p.GetString(PDataset);
		}

		public override void Save(AmlParam p, IContext context)
		{
			base.Save(p, context);
			p.Set(PDataset, Dataset);
		}
	}
}
