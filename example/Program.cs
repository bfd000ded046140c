// The host's part of a run, as AutoMate would do it: runs the steps of an AML task file through
// the step runner of the AutoMate stand-in (stubs/AutoMate), printing each step's description and
// the variables and datasets it set. A failed step prints its error and ends the run with exit code 1.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using AutoMate.Core.Models;
using AutoMate.Plugins.BrareRa.Actions;

var runner = new StepRunner(typeof(SkybotAction).Assembly);
var context = new TaskContext();
foreach (XElement step in XDocument.Load(args[0]).Root.Elements())
{
    var variables = new Dictionary<string, string>(context.Variables);
    var datasets = new Dictionary<string, DataTable>(context.Datasets);
    try
    {
        runner.Run(step, context, description => Console.WriteLine("> " + description));
    }
    catch (Exception e)
    {
        Console.Error.WriteLine("  failed: " + e.Message);
        return 1;
    }
    foreach (var variable in context.Variables.Where(v => !variables.TryGetValue(v.Key, out string old) || old != v.Value))
        Console.WriteLine("  variable {0} = {1}", variable.Key, variable.Value);
    foreach (var dataset in context.Datasets.Where(d => !datasets.TryGetValue(d.Key, out DataTable old) || old != d.Value))
    {
        Console.WriteLine("  dataset {0} ({1}):", dataset.Key, string.Join(", ", dataset.Value.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
        foreach (DataRow row in dataset.Value.Rows)
            Console.WriteLine("    " + string.Join(", ", row.ItemArray));
    }
}
return 0;
