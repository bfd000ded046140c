/*
 * Converts between an AML parameter and editable UI state: a result dataset name and a list of
 * name/value rows. Load reads two comma-delimited strings and splits them with SplitDelimited into
 * one AgentParametersBinder per name. Save flattens the rows back into the same two strings. Both
 * directions double a comma inside an entry and use two double-quote characters for an empty
 * entry, so an entry a,b is written as a,,b and read back as a,b.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace AutoMate.Plugins.BrareRa.Binders.Skybot
{
    public class ListSkybotAgentBinder : SessionBinder, AgentIMultiObjectBinder
    {
        private string _Dataset;
        #region Input Parameter Names

        /// <summary>
        /// Key of the dataset name in the AML parameter; RDataset reports this key when the value
        /// is blank, while the Dataset setter notifies under the property name "Dataset".
        /// </summary>
        private const string PDataset = "ResultDataset";
       
        #endregion

        #region Private members
        /// <summary>
        /// Keys of two parallel delimited strings: entry i of the names string and entry i of the
        /// values string together form row i.
        /// </summary>
        public const string PmItems = "VARBINDNAMES";
        public const string PmValues = "VARBINDVALUES";
        #endregion

        #region constructors

        public ListSkybotAgentBinder()
        {
            // Created only here; Load clears and refills this same instance, so a UI bound to it
            // keeps its binding across reloads.
            ParamBinder = new ObservableCollection<AgentParametersBinder>();
        }

       
        #endregion

        #region  public properties exposed to the UI
            /// <summary>
        /// The Variable Set Dataset
        /// </summary>
        public string Dataset
        {
            get { return _Dataset; }
            set
            {
                _Dataset = value;
                RaisePropertyChanged("Dataset");
            }
        }

          public ObservableCollection<AgentParametersBinder> ParamBinder {get; private set;}
        #endregion

        #region Readonly properties

        public string RDataset
        {
            get
            {
                // Blank or whitespace-only input is rejected when the activity reads the value,
                // not at Load, because the name can come from a mapped variable.
                if (string.IsNullOrWhiteSpace(Dataset)) throw new MissingRequiredParameterException(PDataset);
                return Dataset;
            }
        }

        #endregion

        #region overrides
		/// <summary>
        /// Initializes the Binder with the current parameters (the parameters are the model)
        /// </summary>
        /// <param name="p">The AML Parameter</param>
        /// <param name="context"> </param>
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            Dataset = p.GetString(PDataset);

            ParamBinder.Clear();
            // A null default makes a missing key produce no rows, since SplitDelimited returns an
            // empty sequence for null or empty input.
            var items = new List<string>(SplitDelimited(p.GetString(PmItems, null)));
            var values = new List<string>(SplitDelimited(p.GetString(PmValues, null)));

            // The row count comes from the names list alone; names "a" with values "1,2" give one
            // row a=1, and the extra value is dropped.
            int totalOccurrences = items.Count;
            for (int currentOccurrence = 0; currentOccurrence < totalOccurrences; currentOccurrence++)
            {
                var subBinder = new AgentParametersBinder();
                if (currentOccurrence < items.Count)
                {
                    // Two double-quote characters are the stored marker for an empty entry and are
                    // turned back into an empty string.
                    subBinder.VariableNames = (string.Equals(items[currentOccurrence], "\"\"") ? string.Empty : items[currentOccurrence]);
                }
                if (currentOccurrence < values.Count)
                {
                    subBinder.VariableValues = (string.Equals(values[currentOccurrence], "\"\"") ? string.Empty : values[currentOccurrence]);
                }
                ParamBinder.Add(subBinder);
            }
        }

        /// <summary>
        /// Updates the given AML Parameter (the model) with the latest values from the UI
        /// </summary>
        /// <param name="p">the AML Parameter</param>
        /// <param name="context"></param>
        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PDataset, Dataset);

            var nameList = new List<string>();
            var valueList = new List<string>();

            foreach (var subBinder in ParamBinder)
            {
                // Empty entries are written as the marker because an empty string would split into
                // no entries, so a single row with an empty name would reload as zero rows. Commas
                // are doubled so the join below does not split the entry.
                nameList.Add(string.IsNullOrEmpty(subBinder.VariableNames) ? "\"\"" : subBinder.VariableNames.Replace(",", ",,"));
                valueList.Add(string.IsNullOrEmpty(subBinder.VariableValues) ? "\"\"" : subBinder.VariableValues.Replace(",", ",,"));              
            }
            p.Set(PmItems, string.Join(",", nameList));
            p.Set(PmValues, string.Join(",", valueList));
        }
        #endregion

        #region static helper methods
        protected static int Max(params int[] numbers)
        {
            var maxNumber = -1;
            foreach (var number in numbers) if (number > maxNumber) maxNumber = number;
            return maxNumber;
        }
        protected static IEnumerable<string> SplitDelimited(string csv)
        {
            if (string.IsNullOrEmpty(csv)) return new string[0];
            // Doubled commas are hidden as NUL characters so only single commas split. For
            // example, "a,,b,c" becomes a-NUL-b,c, splits into two parts, and yields "a,b" and
            // "c".
            csv = csv.Replace(",,", "\0");
            var items = new List<string>(csv.Split(','));
            return items.Select(s => s.Replace("\0", ","));
        }
        #endregion
    }
}
