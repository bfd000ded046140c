using System;
using System.Collections.Generic;
using System.Data;
using AutoMate.Plugins.BrareRa.Actions;
using AutoMate.Plugins.BrareRa.Binders.Skybot;

namespace AutoMate.Plugins.BrareRa.Activities.Skybot
{
    /// <summary>
    /// What the Skybot activities share when a step runs: the call on the step's session that
    /// fails the step on an error result, and the task's variables and datasets that get the results.
    /// </summary>
    public static class SkybotStep
    {
        /// <summary>
        /// Calls the server on the step's session; returns the result's value.
        /// </summary>
        public static object Call(SessionBinder theBinder, IContext context, Func<SkybotClient.SkybotClient, SkybotSessionConstruct, SkybotResultConstruct> theCall)
        {
            using (SkybotClient.SkybotClient theClient = new SkybotClient.SkybotClient())
            {
                SkybotResultConstruct theResult = theCall(theClient, theBinder.GetSession(context));
                if (theResult.Error)
                    throw new ActivityException(SkybotError.SkybotFailed, theResult.ErrorMessage);
                return theResult.Value;
            }
        }

        /// <summary>
        /// Sets a variable of the task; one that the step leaves unnamed is not set.
        /// </summary>
        public static void SetVariable(IContext context, string theName, string theValue)
        {
            if (!string.IsNullOrEmpty(theName))
                context.Variables[theName] = theValue;
        }

        /// <summary>
        /// Puts a dataset of one column, a row per value, into the task.
        /// </summary>
        public static void WriteDataset(IContext context, string theName, IEnumerable<string> theValues, string theColumn)
        {
            List<List<string>> theRows = new List<List<string>>();
            foreach (string theValue in theValues)
                theRows.Add(new List<string> { theValue });
            WriteDataset(context, theName, theRows, theColumn);
        }

        /// <summary>
        /// Puts a dataset into the task; one that the step leaves unnamed is not written.
        /// </summary>
        public static void WriteDataset(IContext context, string theName, IEnumerable<List<string>> theRows, params string[] theColumns)
        {
            if (string.IsNullOrEmpty(theName))
                return;
            DataTable theTable = new DataTable(theName);
            foreach (string theColumn in theColumns)
                theTable.Columns.Add(theColumn);
            foreach (List<string> theRow in theRows)
                theTable.Rows.Add(theRow.ToArray());
            context.Datasets[theName] = theTable;
        }

        /// <summary>
        /// A list step's filter: field name and value of each row.
        /// </summary>
        public static Dictionary<string, string> Filter(IEnumerable<ParametersBinder> theRows)
        {
            Dictionary<string, string> theFilter = new Dictionary<string, string>();
            foreach (ParametersBinder theRow in theRows)
                theFilter[theRow.VariableNames] = theRow.VariableValues;
            return theFilter;
        }
    }
}
