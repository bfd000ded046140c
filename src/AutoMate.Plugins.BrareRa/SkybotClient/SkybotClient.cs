/* SkybotClient.cs
 * 
 * This class provides methods for each available Web Services call.
 * 		This is not a static class because we need to be able to connect
 * 		multiple instances to different Skybot instances.  This is because
 * 		we cannot guarantee the state of any one Skybot session (eg if a job
 * 		gets renamed, we will be in trouble).
 */

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;
using AutoMate.Plugins.BrareRa.Actions;
using AutoMate.Plugins.BrareRa.Constructs;
using AutoMate.Resources.Plugins.BrareRa;

namespace AutoMate.Plugins.BrareRa.SkybotClient
{
    /// <summary>
    /// Client class, which provides methods to use standard operations
    /// </summary>
    public class SkybotClient : ISkybot, IDisposable
    {
        #region Constants
        private const string SERVICE_ENDPOINT = "automate-schedule/ws";
        /// <summary>
        /// The variables collection under SERVICE_ENDPOINT, e.g.
        /// .../automate-schedule/ws/automate_schedule_variables/MyVar for one variable.
        /// </summary>
        private const string VARIABLES_FRAGMENT = "automate_schedule_variables";
        #endregion

        #region Public Methods
        /// <summary>
        /// Calls Web Service Run on the job specified by JobName.
        /// </summary>
        /// <param name="JobName">Name of the job to run.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct RunJob(string JobName, bool Wait, int Timeout, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            string function = "run";
            // The format adds only "//" after {0}, so Protocol() must supply the scheme with its
            // colon. Arguments {3}..{5} are name, function and endpoint, so the path order is
            // endpoint/jobs/name/function.
            string urlString = string.Format("{0}//{1}:{2}/{5}/jobs/{3}/{4}", theSession.Protocol(), theSession.IP, theSession.Port, JobName, function, SERVICE_ENDPOINT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            // GetXmlResponse returns null whenever it sets Error, so response may be read only
            // after the error check below.
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true)
            {
                // Case-sensitive exact match against the first server message. Only this text is
                // replaced by the localized message, and every other message passes through
                // unchanged.
                if (theResult.ErrorMessage.Equals("Object does not exist!"))
                {
                    theResult.ErrorMessage = string.Format(R.JobNotExist, JobName);
                }
                return theResult;
            }

            //get return result(s)
            List<string> submittedJobs = new List<string>();
            // Each job_history contributes one run_number. If there are none, Value is an empty
            // list rather than null.
            XmlNodeList jobNodes = response.SelectNodes("/response/job_histories/job_history/run_number");
            foreach (XmlNode jobNode in jobNodes)
                submittedJobs.Add(jobNode.InnerText);

            theResult.Value = submittedJobs;
            return theResult;
        }

        /// <summary>
        /// Waits for a job to complete.
        /// </summary>
        /// <param name="InstanceID">Unique ID number associated with the Instance of the job you are waiting to complete.</param>
        /// <param name="Timeout">The time in seconds to wait prior to timing out.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct WaitForJob(string InstanceID, int Timeout, SkybotSessionConstruct theSession)
        {
            //prepare to implement Timeout
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            // The timeout is measured in seconds of wall-clock time from the first poll, not as a
            // count of polls.
            DateTime startTime = DateTime.Now;
            // With Timeout 0, startTime is DateTime.MaxValue, so the elapsed time is negative,
            // never exceeds 0, and polling continues until a terminal status or an error.
            if (Timeout == 0)
                startTime = DateTime.MaxValue;

            //periodically check job status
            while (true)
            {
                //make the call
                string function = "index";
                // Polls the job_histories index filtered by the instance id. It does not query the
                // job by name, so renaming the job does not affect the wait.
                string urlString = string.Format("{0}//{1}:{2}/{5}/job_histories/{3}?id={4}", theSession.Protocol(), theSession.IP, theSession.Port, function, InstanceID, SERVICE_ENDPOINT);
                string method = "GET";
                HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
                XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

                //check for errors
                if (theResult.Error == true)
                {
                    // Any server or HTTP error ends the wait at once with no retry. Connection and
                    // authorization failures arrive as exceptions from GetHttpWebResponse instead.
                    return theResult;
                }

                //get return data

                //check if completed <job_status>C
                string status = response.SelectSingleNode("/response/records/record[1]/job_status_translation").InnerText;
                // Only the first record is read. If the response has no record, SelectSingleNode
                // returns null and reading InnerText throws.
                switch (status)
                {
                    // These exact texts are terminal. Failed, Canceled and Error are returned with
                    // Error still false, so callers must inspect Value to tell them from
                    // Completed.
                    case "Completed":
                    case "Failed":
                    case "Canceled":
                    case "Error":
                        theResult.Value = status;
                        return theResult;
                    // The timeout is tested only after a non-terminal status, so a terminal status
                    // seen late still wins. With Timeout 5, at least about five one-second sleeps
                    // pass before giving up.
                    default:
                        //test for timeout
                        if ((DateTime.Now - startTime).TotalSeconds > Timeout)
                        {
                            theResult.Error = true;
                            theResult.ErrorMessage = "Action timed out";
                            return theResult;
                        }
                        // This break leaves only the switch. The loop goes on to the one-second
                        // sleep and polls again.
                        break;
                }
                //wait one second before checking again
                System.Threading.Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Delete the job specified.
        /// </summary>
        /// <param name="JobName">Name of the job to be deleted.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct DeleteJob(string JobName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            // DELETE on the job's own URL, with no body and no returned value.
            string urlString = string.Format("{0}//{1}:{2}/{4}/jobs/{3}", theSession.Protocol(), theSession.IP, theSession.Port, JobName, SERVICE_ENDPOINT);
            string method = "DELETE";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true)
            {
                if (theResult.ErrorMessage.Equals("Object does not exist!"))
                {
                    theResult.ErrorMessage = string.Format(R.JobNotExist, JobName);
                }
                return theResult;
            }

            // returns no value
            return theResult;
        }

        /// <summary>
        /// Get the job definition for the job specified.
        /// </summary>
        /// <param name="JobName">Name of the job get the job definition for.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct GetJobDefinition(string JobName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            // The "get" function returns the stored definition inside the response messages, not
            // in records.
            string urlString = string.Format("{0}//{1}:{2}/{4}/jobs/{3}/get", theSession.Protocol(), theSession.IP, theSession.Port, JobName, SERVICE_ENDPOINT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true)
            {
                if (theResult.ErrorMessage.Equals("Object does not exist!"))
                {
                    theResult.ErrorMessage = string.Format(R.JobNotExist, JobName);
                }
                return theResult;
            }

            //get return data
            XmlNode jobDefNode = response.SelectSingleNode("/response/messages/message/requests/request[1]");
            // InnerXml drops the surrounding <request> element, which is why the clone methods
            // wrap the text in <request> again before posting it.
            string jobDefXML = jobDefNode.InnerXml;

            //return string value
            theResult.Value = jobDefXML;
            return theResult;
        }

        /// <summary>
        /// Clone an existing job as a new job.
        /// </summary>
        /// <param name="JobName">Job name to clone.</param>
        /// <param name="NewJobName">New job name to create.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct CloneJob(string JobName, string NewJobName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();

            //get the definition of the job
            string jobDef = string.Empty;
            // The source definition is fetched first. A failure there is returned as that call's
            // own result, carrying its error and translated message.
            SkybotResultConstruct theGetJobDefinitionResult = this.GetJobDefinition(JobName, theSession);
            if (theGetJobDefinitionResult.Error == true)
                return theGetJobDefinitionResult;
            jobDef = (string)theGetJobDefinitionResult.Value;

           
            // Every exact "<name>Old</name>" in the definition is replaced, including nested
            // elements that carry the same name. Text written any other way is left as it is.
            string nameFragment = @"<name>{0}</name>";
            //replace job names
            jobDef = jobDef.Replace(string.Format(nameFragment, JobName), string.Format(nameFragment, NewJobName));
            //header
            jobDef = string.Format(@"<?xml version=""1.0"" encoding=""UTF-8""?><request>{0}</request>", jobDef);

            //make the call          
            string urlString = string.Format("{0}//{1}:{2}/{3}/jobs", theSession.Protocol(), theSession.IP, theSession.Port, SERVICE_ENDPOINT);
            // POST to the collection URL creates a new object. The new name travels only in the
            // body.
            string method = "POST";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);

            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            // ContentLength must be the UTF-8 byte count, not the character count: "é" is one
            // character but two bytes.
            byte[] data = encoding.GetBytes(jobDef);
            // post data is sent as a stream
            theWebRequest.ContentType = "application/x-www-form-urlencoded";
            theWebRequest.ContentLength = data.Length;
            // ContentType and ContentLength must be set before GetRequestStream. The stream is
            // closed before GetXmlResponse asks for the response.
            Stream stream = theWebRequest.GetRequestStream();
            stream.Write(data, 0, data.Length);
            stream.Flush();
            stream.Close();

            //get response
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true) return theResult;

            //get return data (none)
            return theResult;
        }

        /// <summary>
        /// Hold the job specified.
        /// </summary>
        /// <param name="JobName">Name of the job to hold.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct HoldJob(string JobName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            // Hold and release are plain GET calls on jobs/name/function and return no data.
            string function = "hold";
            string urlString = string.Format("{0}//{1}:{2}/{5}/jobs/{3}/{4}", theSession.Protocol(), theSession.IP, theSession.Port, JobName, function, SERVICE_ENDPOINT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true)
            {
                if (theResult.ErrorMessage.Equals("Object does not exist!"))
                {
                    theResult.ErrorMessage = string.Format(R.JobNotExist, JobName);
                }
                return theResult;
            }

            //no data returned
            return theResult;
        }

        /// <summary>
        /// Release the job specified.
        /// </summary>
        /// <param name="JobName">Name of the job to release.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct ReleaseJob(string JobName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            string function = "release";
            string urlString = string.Format("{0}//{1}:{2}/{5}/jobs/{3}/{4}", theSession.Protocol(), theSession.IP, theSession.Port, JobName, function, SERVICE_ENDPOINT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true)
            {
                if (theResult.ErrorMessage.Equals("Object does not exist!"))
                {
                    theResult.ErrorMessage = string.Format(R.JobNotExist, JobName);
                }
                return theResult;
            }

            //no data returned
            return theResult;
        }

        /// <summary>
        /// Get a list of jobs that match the filter specified.
        /// </summary>
        /// <param name="theFilter">Filter in the form of propertyname:value pairs."</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct GetListOfJobs(Dictionary<string, string> theFilter, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            //construct filter
            string filter = string.Empty;
            // A null dictionary, like an empty one, produces no query string at all.
            if (theFilter != null)
            {
                int i = 0;
                foreach (KeyValuePair<string, string> pair in theFilter)
                {
                    // The first pair gets "?" and the rest get "&", with key and value
                    // URL-encoded; {"name":"a b","x":"1"} gives "?name=a+b&x=1". Pair order
                    // follows dictionary enumeration.
                    filter = string.Format("{0}{1}{2}={3}", filter, i == 0 ? "?" : "&", WebUtility.UrlEncode(pair.Key), WebUtility.UrlEncode(pair.Value));
                    i++;
                }
            }
            string function = "index";
            string urlString = string.Format("{0}//{1}:{2}/{5}/jobs/{3}{4}", theSession.Protocol(), theSession.IP, theSession.Port, function, filter, SERVICE_ENDPOINT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true) return theResult;

            //get return data
            List<string> theReturn = new List<string>();
            // Returns only the name element of each record, as strings. If nothing matches, the
            // list is empty.
            XmlNodeList jobNodes = response.SelectNodes("/response/records/record/name");
            foreach (XmlNode jobNode in jobNodes)
            {
                theReturn.Add(jobNode.InnerText);
            }

            theResult.Value = theReturn;
            return theResult;
        }

        /// <summary>
        /// Get a list of running jobs that match the filter specified.
        /// </summary>
        /// <param name="theFilter">Filter in the form of propertyname:value pairs."</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct GetListOfRunningJobs(Dictionary<string, string> theFilter, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            //construct filter
            string filter = "?job_status=R";
            // The filter already starts with "?job_status=R", so every caller pair is joined with
            // "&".
            if (theFilter != null)
            {
                int i = 0;
                foreach (KeyValuePair<string, string> pair in theFilter)
                {
                    // Both branches yield "&"; e.g. {"x":"1"} gives "?job_status=R&x=1".
                    filter = string.Format("{0}{1}{2}={3}", filter, i == 0 ? "&" : "&", WebUtility.UrlEncode(pair.Key), WebUtility.UrlEncode(pair.Value));
                    i++;
                }
            }

            string function = "index";
            // Running work is read from job_histories, not from jobs, so each row describes a run
            // instance.
            string urlString = string.Format("{0}//{1}:{2}/{5}/job_histories/{3}{4}", theSession.Protocol(), theSession.IP, theSession.Port, function, filter, SERVICE_ENDPOINT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true) return theResult;

            //get return data
            List<List<string>> theReturn = new List<List<string>>();

            // Value is set before the list is filled. Because it is the same list object, rows
            // added below still appear in the result.
            theResult.Value = theReturn;

            foreach (XmlNode runningjobNode in response.SelectNodes("/response/records/record"))
            {
                bool isJobsuite = false;
                bool isJobsuiteJob = false;

                string jobId = string.Empty;
                string jobName = string.Empty;
                string elapsedtime = string.Empty;
                // A child element that is missing leaves "" or false. If a child name repeats, the
                // last one wins.
                foreach (XmlNode childNode in runningjobNode.ChildNodes)
                {
                    if (childNode.Name == "id")
                        jobId = childNode.InnerText;
                    if (childNode.Name == "job_name")
                        jobName = childNode.InnerText;
                    if (childNode.Name == "server_running_time")
                        elapsedtime = childNode.InnerText;
                    // "0" or an absent element means the record belongs to no job suite. The
                    // comparison is on raw text, so "00" would count as non-zero.
                    if (childNode.Name == "job_suite_id")
                        if (childNode.InnerText != "0")
                            isJobsuite = true;
                    if (childNode.Name == "job_suite_member_job_id")
                        if (childNode.InnerText != "0")
                            isJobsuiteJob = true;
                }
                
                // Keeps only standalone jobs. Suite records and jobs running as suite members are
                // left to GetListOfRunningJobSuites.
                if (!isJobsuite && !isJobsuiteJob)
                {
                    // Row order is name, history id, running time, and callers index by this
                    // position.
                    List<string> theRow = new List<string>()
                    {
                        jobName, jobId, elapsedtime
                    };

                    theReturn.Add(theRow);
                }       
            }

            return theResult;
        }

        /// <summary>
        /// Calls Web Service Run on the job suite specified by JobSuiteName.
        /// </summary>
        /// <param name="JobSuiteName">Name of the job suite to run.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct RunJobSuite(string JobSuiteName, bool Wait, int Timeout, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            string function = "run";
            // Same layout as RunJob but under job_suites, with the job-suite not-found message.
            string urlString = string.Format("{0}//{1}:{2}/{5}/job_suites/{3}/{4}", theSession.Protocol(), theSession.IP, theSession.Port, JobSuiteName, function, SERVICE_ENDPOINT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true)
            {
                if (theResult.ErrorMessage.Equals("Object does not exist!"))
                {
                    theResult.ErrorMessage = string.Format(R.JobsuiteNotExist, JobSuiteName);
                }
                return theResult;
            }

            //get return result(s)
            string submittedJob = response.SelectSingleNode("/response/job_histories/job_history[1]/run_number").InnerText;
            // Unlike RunJob, only the first job_history's run_number is taken, so the list always
            // has one element. If none is present, the call throws before reaching this line.
            List<string> submittedJobs = new List<string>();
            submittedJobs.Add(submittedJob);

            theResult.Value = submittedJobs;
            return theResult;
        }

        /// <summary>
        /// Waits for a job suite to complete.
        /// </summary>
        /// <param name="InstanceID">Unique ID number associated with the Instance of the job you are waiting to complete.</param>
        /// <param name="Timeout">The time in seconds to wait prior to timing out.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct WaitForJobSuite(string InstanceID, int Timeout, SkybotSessionConstruct theSession)
        {
            //prepare to implement Timeout
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            // The rules match WaitForJob: a Timeout in seconds, 0 meaning no limit, and a
            // one-second poll of job_histories by instance id.
            DateTime startTime = DateTime.Now;
            if (Timeout == 0)
                startTime = DateTime.MaxValue;

            //periodically check job status
            while (true)
            {
                //make the call
                string function = "index";
                string urlString = string.Format("{0}//{1}:{2}/{5}/job_histories/{3}?id={4}", theSession.Protocol(), theSession.IP, theSession.Port, function, InstanceID, SERVICE_ENDPOINT);
                string method = "GET";
                HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
                XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

                //check for errors
                if (theResult.Error == true)
                {
                    return theResult;
                }

                //get return data

                //check if completed <job_status>C
                string status = response.SelectSingleNode("/response/records/record[1]/job_status_translation").InnerText;
                switch (status)
                {
                    case "Completed":
                    case "Failed":
                    case "Canceled":
                    case "Error":
                        theResult.Value = status;
                        return theResult;
                    default:
                        //test for timeout
                        if ((DateTime.Now - startTime).TotalSeconds > Timeout)
                        {
                            theResult.Error = true;
                            theResult.ErrorMessage = "Action timed out";
                            return theResult;
                        }
                        break;
                }
                //wait one second before checking again
                System.Threading.Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Delete the job suite specified.
        /// </summary>
        /// <param name="JobSuiteName">Name of the job suite to be deleted.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct DeleteJobSuite(string JobSuiteName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            // DELETE on the suite's own URL. A missing suite is reported with R.JobsuiteNotExist.
            string urlString = string.Format("{0}//{1}:{2}/{4}/job_suites/{3}", theSession.Protocol(), theSession.IP, theSession.Port, JobSuiteName, SERVICE_ENDPOINT);
            string method = "DELETE";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true)
            {
                if (theResult.ErrorMessage.Equals("Object does not exist!"))
                {
                    theResult.ErrorMessage = string.Format(R.JobsuiteNotExist, JobSuiteName);
                }
                return theResult;
            }

            // returns no value
            return theResult;
        }

        /// <summary>
        /// Get the job suite definition for the job suite specified.
        /// </summary>
        /// <param name="JobSuiteName">Name of the job suite to get the definition for.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct GetJobSuiteDefinition(string JobSuiteName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            // Same response shape as GetJobDefinition, with the definition under
            // messages/message/requests/request[1].
            string urlString = string.Format("{0}//{1}:{2}/{4}/job_suites/{3}/get", theSession.Protocol(), theSession.IP, theSession.Port, JobSuiteName, SERVICE_ENDPOINT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true)
            {
                if (theResult.ErrorMessage.Equals("Object does not exist!"))
                {
                    theResult.ErrorMessage = string.Format(R.JobsuiteNotExist, JobSuiteName);
                }
                return theResult;
            }

            //get return data
            XmlNode jobSuiteDefNode = response.SelectSingleNode("/response/messages/message/requests/request[1]");
            // InnerXml omits the <request> wrapper that CloneJobSuite adds back.
            string jobSuiteDefXML = jobSuiteDefNode.InnerXml;

            //return string value
            theResult.Value = jobSuiteDefXML;
            return theResult;
        }

        /// <summary>
        /// Clone an existing job suite as a new job suite.
        /// </summary>
        /// <param name="JobSuiteName">Job suite name to clone.</param>
        /// <param name="NewJobSuiteName">New job suite name to create.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct CloneJobSuite(string JobSuiteName, string NewJobSuiteName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();

            //get the definition of the job suite
            string jobSuiteDef = string.Empty;
            // Fetches the source definition first and returns that result unchanged if it failed.
            SkybotResultConstruct theGetJobSuiteDefinitionResult = this.GetJobSuiteDefinition(JobSuiteName, theSession);
            if (theGetJobSuiteDefinitionResult.Error == true)
                return theGetJobSuiteDefinitionResult;
            jobSuiteDef = (string)theGetJobSuiteDefinitionResult.Value;

            //replace job name
            string nameFragment = @"<name>{0}</name>";
            //replace job names
            jobSuiteDef = jobSuiteDef.Replace(string.Format(nameFragment, JobSuiteName), string.Format(nameFragment, NewJobSuiteName));

            //header
            jobSuiteDef = string.Format(@"<?xml version=""1.0"" encoding=""UTF-8""?><request>{0}</request>", jobSuiteDef);

            //make the call          
            string urlString = string.Format("{0}//{1}:{2}/{3}/job_suites", theSession.Protocol(), theSession.IP, theSession.Port, SERVICE_ENDPOINT);
            // POST to the job_suites collection creates the copy. The body is XML sent as UTF-8,
            // measured in bytes.
            string method = "POST";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);

            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            byte[] data = encoding.GetBytes(jobSuiteDef);
            // post data is sent as a stream
            theWebRequest.ContentType = "application/x-www-form-urlencoded";
            theWebRequest.ContentLength = data.Length;
            Stream stream = theWebRequest.GetRequestStream();
            stream.Write(data, 0, data.Length);
            stream.Flush();
            stream.Close();

            //get response
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true) return theResult;

            //get return data (none)
            return theResult;
        }

        /// <summary>
        /// Hold the job suite specified.
        /// </summary>
        /// <param name="JobSuiteName">Name of the job suite to hold.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct HoldJobSuite(string JobSuiteName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            string function = "hold";
            // Hold and release for suites use GET and return no data.
            string urlString = string.Format("{0}//{1}:{2}/{5}/job_suites/{3}/{4}", theSession.Protocol(), theSession.IP, theSession.Port, JobSuiteName, function, SERVICE_ENDPOINT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true)
            {
                if (theResult.ErrorMessage.Equals("Object does not exist!"))
                {
                    theResult.ErrorMessage = string.Format(R.JobsuiteNotExist, JobSuiteName);
                }
                return theResult;
            }

            //no data returned
            return theResult;
        }

        /// <summary>
        /// Release the job suite specified.
        /// </summary>
        /// <param name="JobSuiteName">Name of the job suite to release.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct ReleaseJobSuite(string JobSuiteName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            string function = "release";
            string urlString = string.Format("{0}//{1}:{2}/{5}/job_suites/{3}/{4}", theSession.Protocol(), theSession.IP, theSession.Port, JobSuiteName, function, SERVICE_ENDPOINT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true)
            {
                if (theResult.ErrorMessage.Equals("Object does not exist!"))
                {
                    theResult.ErrorMessage = string.Format(R.JobsuiteNotExist, JobSuiteName);
                }
                return theResult;
            }

            //no data returned
            return theResult;
        }

        /// <summary>
        /// Get a list of Jobsuites that match the filter specified.
        /// </summary>
        /// <param name="theFilter">Filter in the form of propertyname:value pairs."</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct GetListOfJobSuites(Dictionary<string, string> theFilter, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            //construct filter
            string filter = string.Empty;
            // Built the same way as in GetListOfJobs: "?" before the first pair, "&" before the
            // rest, each part URL-encoded.
            if (theFilter != null)
            {
                int i = 0;
                foreach (KeyValuePair<string, string> pair in theFilter)
                {
                    filter = string.Format("{0}{1}{2}={3}", filter, i == 0 ? "?" : "&", WebUtility.UrlEncode(pair.Key), WebUtility.UrlEncode(pair.Value));
                    i++;
                }
            }
            string function = "index";
            string urlString = string.Format("{0}//{1}:{2}/{5}/job_suites/{3}{4}", theSession.Protocol(), theSession.IP, theSession.Port, function, filter, SERVICE_ENDPOINT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true) return theResult;

            //get return data
            List<string> theReturn = new List<string>();
            XmlNodeList jobSuiteNodes = response.SelectNodes("/response/records/record/name");
            foreach (XmlNode jobSuiteNode in jobSuiteNodes)
            {
                theReturn.Add(jobSuiteNode.InnerText);
            }

            theResult.Value = theReturn;
            return theResult;
        }

        /// <summary>
        /// Get a list of running job suites that match the filter specified.
        /// </summary>
        /// <param name="theFilter">Filter in the form of propertyname:value pairs."</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct GetListOfRunningJobSuites(Dictionary<string, string> theFilter, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            //construct filter
            string filter = "?job_status=R";
            // Again starts from "?job_status=R", so all caller pairs are joined with "&".
            if (theFilter != null)
            {
                int i = 0;
                foreach (KeyValuePair<string, string> pair in theFilter)
                {
                    filter = string.Format("{0}{1}{2}={3}", filter, i == 0 ? "&" : "&", WebUtility.UrlEncode(pair.Key), WebUtility.UrlEncode(pair.Value));
                    i++;
                }
            }

            string function = "index";
            // Suites are listed from job_histories as well, so each row is one running instance.
            string urlString = string.Format("{0}//{1}:{2}/{5}/job_histories/{3}{4}", theSession.Protocol(), theSession.IP, theSession.Port, function, filter, SERVICE_ENDPOINT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true) return theResult;

            //get return data
            List<List<string>> theReturn = new List<List<string>>();

            theResult.Value = theReturn;

            foreach (XmlNode runningjobNode in response.SelectNodes("/response/records/record"))
            {
                bool isJobsuite = false;
                bool isJobsuiteJob = false;

                string jobId = string.Empty;
                string jobName = string.Empty;
                string elapsedtime = string.Empty;
                foreach (XmlNode childNode in runningjobNode.ChildNodes)
                {
                    if (childNode.Name == "id")
                        jobId = childNode.InnerText;
                    if (childNode.Name == "job_name")
                        jobName = childNode.InnerText;
                    if (childNode.Name == "server_running_time")
                        elapsedtime = childNode.InnerText;
                    if (childNode.Name == "job_suite_id")
                        if (childNode.InnerText != "0")
                            isJobsuite = true;
                    if (childNode.Name == "job_suite_member_job_id")
                        if (childNode.InnerText != "0")
                            isJobsuiteJob = true;
                }

                // Keeps the suite's own record, with a non-zero job_suite_id and no member job id.
                // The member jobs of that suite are left out.
                if (isJobsuite && !isJobsuiteJob)
                {
                    // Same row order as running jobs: name, history id, running time.
                    List<string> theRow = new List<string>()
                        {
                            jobName, jobId, elapsedtime
                        };

                    theReturn.Add(theRow);
                }
            }

            return theResult;
        }

        /// <summary>
        /// Hold the agent queue specified.
        /// </summary>
        /// <param name="AgentName">Name of the agent to hold the queue.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct HoldAgentQueue(string AgentName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            string function = "hold_job_queue";
            // Agent calls have no not-found translation, so the server's message is returned as
            // is.
            string urlString = string.Format("{0}//{1}:{2}/{5}/agents/{3}/{4}", theSession.Protocol(), theSession.IP, theSession.Port, AgentName, function, SERVICE_ENDPOINT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true)
            {
                return theResult;
            }

            //no data returned
            return theResult;
        }

        /// <summary>
        /// Release the agent queue specified.
        /// </summary>
        /// <param name="AgentName">Name of the agent to release the queue.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct ReleaseAgentQueue(string AgentName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            string function = "release_job_queue";
            string urlString = string.Format("{0}//{1}:{2}/{5}/agents/{3}/{4}", theSession.Protocol(), theSession.IP, theSession.Port, AgentName, function, SERVICE_ENDPOINT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true)
            {
                return theResult;
            }

            //no data returned
            return theResult;
        }

        /// <summary>
        /// Get a list of Agents that match the filter specified.
        /// </summary>
        /// <param name="theFilter">Filter in the form of propertyname:value pairs."</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct GetListOfAgents(Dictionary<string, string> theFilter, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            //construct filter
            string filter = string.Empty;
            if (theFilter != null)
            {
                int i = 0;
                foreach (KeyValuePair<string, string> pair in theFilter)
                {
                    filter = string.Format("{0}{1}{2}={3}", filter, i == 0 ? "?" : "&", WebUtility.UrlEncode(pair.Key), WebUtility.UrlEncode(pair.Value));
                    i++;
                }
            }
            string function = "index";
            string urlString = string.Format("{0}//{1}:{2}/{5}/agents/{3}{4}", theSession.Protocol(), theSession.IP, theSession.Port, function, filter, SERVICE_ENDPOINT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true) return theResult;

            //get return data
            List<string> theReturn = new List<string>();
            XmlNodeList agentNodes = response.SelectNodes("/response/records/record/name");
            foreach (XmlNode agentNode in agentNodes)
            {
                theReturn.Add(agentNode.InnerText);
            }

            theResult.Value = theReturn;
            return theResult;
        }

        /// <summary>
        /// Enable an event monitor.
        /// </summary>
        /// <param name="EventMonitorName">Name of the monitor to enable.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct EnableEventMonitor(string EventMonitorName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            string function = "enable";
            // Enable and disable are GET calls on agent_event_monitors/name/function and return no
            // data.
            string urlString = string.Format("{0}//{1}:{2}/{5}/agent_event_monitors/{3}/{4}", theSession.Protocol(), theSession.IP, theSession.Port, EventMonitorName, function, SERVICE_ENDPOINT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true)
            {
                return theResult;
            }

            //no data returned
            return theResult;
        }

        /// <summary>
        /// Disable an event monitor.
        /// </summary>
        /// <param name="EventMonitorName">Name of the monitor to disable.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct DisableEventMonitor(string EventMonitorName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            string function = "disable";
            string urlString = string.Format("{0}//{1}:{2}/{5}/agent_event_monitors/{3}/{4}", theSession.Protocol(), theSession.IP, theSession.Port, EventMonitorName, function, SERVICE_ENDPOINT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true)
            {
                return theResult;
            }

            //no data returned
            return theResult;
        }

        /// <summary>
        /// Delete the Notification list specified.
        /// </summary>
        /// <param name="NotificationListName">Name of the Notification list to delete.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct DeleteNotificationList(string NotificationListName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            // Notification-list errors are returned without translation.
            string urlString = string.Format("{0}//{1}:{2}/{4}/notification_lists/{3}", theSession.Protocol(), theSession.IP, theSession.Port, NotificationListName, SERVICE_ENDPOINT);
            string method = "DELETE";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true)
            {
                return theResult;
            }

            // returns no value
            return theResult;
        }

        /// <summary>
        /// Get the Notification list definition for the Notification list specified.
        /// </summary>
        /// <param name="NotificationListName">Name of the notification list get the notification list definition.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct GetNotificationListDefinition(string NotificationListName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            string function = "get";
            // Unlike jobs and variables, the "get" segment is passed as a format argument here,
            // but it produces the same URL layout.
            string urlString = string.Format("{0}//{1}:{2}/{5}/notification_lists/{3}/{4}", theSession.Protocol(), theSession.IP, theSession.Port, NotificationListName, function, SERVICE_ENDPOINT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true)
            {
                return theResult;
            }

            //get return data
            XmlNode nlDefNode = response.SelectSingleNode("/response/messages/message/requests/request[1]");
            // InnerXml omits the <request> wrapper that CloneNotificationList adds back. If the
            // node is missing, this line throws.
            string nlDefXML = nlDefNode.InnerXml;

            //return string value
            theResult.Value = nlDefXML;
            return theResult;
        }

        /// <summary>
        /// Clone an existing Notification list as a new Notification list.
        /// </summary>
        /// <param name="NotificationListName">Notification List name to clone.</param>
        /// <param name="NewNotificationListName">New Notification List name to create.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct CloneNotificationList(string NotificationListName, string NewNotificationListName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();

            //get the definition of the Notification List
            string nlDef = string.Empty;
            // The source definition must be fetched first, and a failure there ends the clone.
            SkybotResultConstruct theGetNotificationListDefinitionResult = this.GetNotificationListDefinition(NotificationListName, theSession);
            if (theGetNotificationListDefinitionResult.Error == true)
                return theGetNotificationListDefinitionResult;
            nlDef = (string)theGetNotificationListDefinitionResult.Value;

            // Only exact "<name>Old</name>" occurrences are renamed.
            string nameFragment = @"<name>{0}</name>";

            //replace names
            nlDef = nlDef.Replace(string.Format(nameFragment, NotificationListName), string.Format(nameFragment, NewNotificationListName));
            //header
            nlDef = string.Format(@"<?xml version=""1.0"" encoding=""UTF-8""?><request>{0}</request>", nlDef);

            //make the call          
            string urlString = string.Format("{0}//{1}:{2}/{3}/notification_lists", theSession.Protocol(), theSession.IP, theSession.Port, SERVICE_ENDPOINT);
            // POST to notification_lists creates the copy named in the body.
            string method = "POST";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);

            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            byte[] data = encoding.GetBytes(nlDef);
            // post data is sent as a stream
            theWebRequest.ContentType = "application/x-www-form-urlencoded";
            theWebRequest.ContentLength = data.Length;
            Stream stream = theWebRequest.GetRequestStream();
            stream.Write(data, 0, data.Length);
            stream.Flush();
            stream.Close();

            //get response
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true) return theResult;

            //get return data (none)
            return theResult;
        }

        /// <summary>
        /// Get a list of Notification Lists that match the filter specified.
        /// </summary>
        /// <param name="theFilter">Filter in the form of propertyname:value pairs."</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct GetListOfNotificationLists(Dictionary<string, string> theFilter, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            //construct filter
            string filter = string.Empty;
            if (theFilter != null)
            {
                int i = 0;
                foreach (KeyValuePair<string, string> pair in theFilter)
                {
                    filter = string.Format("{0}{1}{2}={3}", filter, i == 0 ? "?" : "&", WebUtility.UrlEncode(pair.Key), WebUtility.UrlEncode(pair.Value));
                    i++;
                }
            }
            string function = "index";
            string urlString = string.Format("{0}//{1}:{2}/{5}/notification_lists/{3}{4}", theSession.Protocol(), theSession.IP, theSession.Port, function, filter, SERVICE_ENDPOINT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true) return theResult;

            //get return data
            List<string> theReturn = new List<string>();
            XmlNodeList nlNodes = response.SelectNodes("/response/records/record/name");
            foreach (XmlNode nlNode in nlNodes)
            {
                theReturn.Add(nlNode.InnerText);
            }

            theResult.Value = theReturn;
            return theResult;
        }

        /// <summary>
        /// Delete the variable specified.
        /// </summary>
        /// <param name="VariableName">Name of the variable to be deleted.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct DeleteVariable(string VariableName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            // Arguments {4} and {5} are the endpoint and the variables fragment, giving
            // .../ws/automate_schedule_variables/name.
            string urlString = string.Format("{0}//{1}:{2}/{4}/{5}/{3}", theSession.Protocol(), theSession.IP, theSession.Port, VariableName, SERVICE_ENDPOINT, VARIABLES_FRAGMENT);
            string method = "DELETE";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true)
            {
                if (theResult.ErrorMessage.Equals("Object does not exist!"))
                {
                    // Variables use R.VariableNotExist_f for the server's not-found message.
                    theResult.ErrorMessage = string.Format(R.VariableNotExist_f, VariableName);
                }
                return theResult;
            }

            // returns no value
            return theResult;
        }

        /// <summary>
        /// Get the variable definition for the variable specified.
        /// </summary>
        /// <param name="VariableName">Name of the var get the var definition of.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct GetVariableDefinition(string VariableName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            string function = "get";
            // GET .../automate_schedule_variables/name/get returns the definition inside the
            // response messages.
            string urlString = string.Format("{0}//{1}:{2}/{5}/{6}/{3}/{4}", theSession.Protocol(), theSession.IP, theSession.Port, VariableName, function, SERVICE_ENDPOINT, VARIABLES_FRAGMENT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true)
            {
                if (theResult.ErrorMessage.Equals("Object does not exist!"))
                {
                    theResult.ErrorMessage = string.Format(R.VariableNotExist_f, VariableName);
                }
                return theResult;
            }

            //get return data
            XmlNode varDefNode = response.SelectSingleNode("/response/messages/message/requests/request[1]");
            // The text has no <request> wrapper. Clone, Update and Rename each add it back.
            string varDefXML = varDefNode.InnerXml;

            //return string value
            theResult.Value = varDefXML;
            return theResult;
        }

        /// <summary>
        /// Clone an existing variable as a new variable.
        /// </summary>
        /// <param name="VariableName">Variable name to clone.</param>
        /// <param name="NewVariableName">New variable name to create.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct CloneVariable(string VariableName, string NewVariableName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();

            //get the definition of the var
            string varDef = string.Empty;
            SkybotResultConstruct theGetVariableDefinitionResult = this.GetVariableDefinition(VariableName, theSession);
            if (theGetVariableDefinitionResult.Error == true)
                return theGetVariableDefinitionResult;
            varDef = (string)theGetVariableDefinitionResult.Value;

            //replace variable name

            string nameFragment = @"<name>{0}</name>";

            // Renames every exact "<name>Old</name>" element. The definition's value is copied
            // unchanged.
            varDef = varDef.Replace(string.Format(nameFragment, VariableName), string.Format(nameFragment, NewVariableName));

            //header
            varDef = string.Format(@"<?xml version=""1.0"" encoding=""UTF-8""?><request>{0}</request>", varDef);

            //make the call          
            string urlString = string.Format("{0}//{1}:{2}/{3}/{4}", theSession.Protocol(), theSession.IP, theSession.Port, SERVICE_ENDPOINT, VARIABLES_FRAGMENT);
            // POST to the variables collection creates the new variable from the edited
            // definition.
            string method = "POST";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);

            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            byte[] data = encoding.GetBytes(varDef);
            // post data is sent as a stream
            theWebRequest.ContentType = "application/x-www-form-urlencoded";
            theWebRequest.ContentLength = data.Length;
            Stream stream = theWebRequest.GetRequestStream();
            stream.Write(data, 0, data.Length);
            stream.Flush();
            stream.Close();

            //get response
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true) return theResult;

            //get return data (none)
            return theResult;
        }

        /// <summary>
        /// Get a list of Variables that match the filter specified.
        /// </summary>
        /// <param name="theFilter">Filter in the form of propertyname:value pairs."</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct GetListOfVariables(Dictionary<string, string> theFilter, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();
            //construct filter
            string filter = string.Empty;
            if (theFilter != null)
            {
                int i = 0;
                foreach (KeyValuePair<string, string> pair in theFilter)
                {
                    filter = string.Format("{0}{1}{2}={3}", filter, i == 0 ? "?" : "&", WebUtility.UrlEncode(pair.Key), WebUtility.UrlEncode(pair.Value));
                    i++;
                }
            }
            string function = "index";
            string urlString = string.Format("{0}//{1}:{2}/{5}/{6}/{3}{4}", theSession.Protocol(), theSession.IP, theSession.Port, function, filter, SERVICE_ENDPOINT, VARIABLES_FRAGMENT);
            string method = "GET";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true) return theResult;

            //get return data
            List<string> theReturn = new List<string>();
            XmlNodeList varNodes = response.SelectNodes("/response/records/record/name");
            foreach (XmlNode varNode in varNodes)
            {
                theReturn.Add(varNode.InnerText);
            }

            theResult.Value = theReturn;
            return theResult;
        }

        /// <summary>
        /// Update the variable specified.
        /// </summary>
        /// <param name="VariableName">Name of the variable to be updated.</param>
        /// <param name="Value">Value to set the variable to.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct UpdateVariable(string VariableName, string Value, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();

            //get the definition of the variable
            string varDef = string.Empty;
            // The update sends back the whole current definition with only the value changed, so
            // other fields keep what the server returned.
            SkybotResultConstruct theGetVariableDefinitionResult = this.GetVariableDefinition(VariableName, theSession);
            if (theGetVariableDefinitionResult.Error == true)
                return theGetVariableDefinitionResult;

            varDef = (string)theGetVariableDefinitionResult.Value;


            //replace value
            string valueFragmentOpen = @"value";
            string valueFragmentStart = string.Format("<{0}>", valueFragmentOpen);
            string valueFragmentEnd = string.Format("</{0}>", valueFragmentOpen);

            //identify variable value in varDef
            int startIndex = varDef.IndexOf(valueFragmentStart);
            // Only the first "<value>" and the first "</value>" in the definition bound the
            // current value.
            int endIndex = varDef.IndexOf(valueFragmentEnd);

            // Example: for "<name>x</name><value>abc</value>", startIndex is 14, endIndex is 24,
            // and the length is 24-14-7=3, giving "abc". If either tag is absent, IndexOf returns
            // -1 and Substring throws.
            string varValue = varDef.Substring(startIndex + valueFragmentStart.Length, endIndex - startIndex - valueFragmentStart.Length);

            //create format for replacement string
            string valueFormat = string.Format(@"{0}{1}{2}", valueFragmentStart, @"{0}", valueFragmentEnd);

            //do the replacement
            varDef = varDef.Replace(string.Format(valueFormat, varValue), string.Format(valueFormat, System.Security.SecurityElement.Escape(Value)));

            //header
            varDef = string.Format(@"<?xml version=""1.0"" encoding=""UTF-8""?><request>{0}</request>", varDef);

            //make the call          
            string urlString = string.Format("{0}//{1}:{2}/{4}/{5}/{3}", theSession.Protocol(), theSession.IP, theSession.Port, VariableName, SERVICE_ENDPOINT, VARIABLES_FRAGMENT);
            // PUT to the variable's own URL replaces it. The new value was escaped with
            // SecurityElement.Escape, so "a<b" is sent as "a&lt;b". Every identical
            // "<value>old</value>" is replaced, not just the first.
            string method = "PUT";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);

            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            byte[] data = encoding.GetBytes(varDef);
            // post data is sent as a stream
            theWebRequest.ContentType = "application/x-www-form-urlencoded";
            theWebRequest.ContentLength = data.Length;
            Stream stream = theWebRequest.GetRequestStream();
            stream.Write(data, 0, data.Length);
            stream.Flush();
            stream.Close();

            //get response
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true)
            {
                // A variable that disappears between the GET and the PUT is reported with the same
                // not-found message.
                if (theResult.ErrorMessage.Equals("Object does not exist!"))
                {
                    theResult.ErrorMessage = string.Format(R.VariableNotExist_f, VariableName);
                }
                return theResult;
            }

            //get return data (none)
            return theResult;
        }

        /// <summary>
        /// Rename the variable specified.
        /// </summary>
        /// <param name="VariableName">Existing name of the variable to be renamed.</param>
        /// <param name="NewVariableName">New name to apply to the specified variable.</param>
        /// <param name="theSession">SessionConstruct which defines the session to use.</param>
        public SkybotResultConstruct RenameVariable(string VariableName, string NewVariableName, SkybotSessionConstruct theSession)
        {
            //perform call
            SkybotResultConstruct theResult = new SkybotResultConstruct();

            //get the definition of the variable
            string varDef = string.Empty;
            // Renaming starts from the current definition, and a failed read is returned
            // unchanged.
            SkybotResultConstruct theGetVariableDefinitionResult = this.GetVariableDefinition(VariableName, theSession);
            if (theGetVariableDefinitionResult.Error == true)
                return theGetVariableDefinitionResult;

            varDef = (string)theGetVariableDefinitionResult.Value;


            //replace name
            string nameFragmentOpen = @"name";
            string nameFragmentStart = string.Format("<{0}>", nameFragmentOpen);
            string nameFragmentEnd = string.Format("</{0}>", nameFragmentOpen);

            //identify variable name in varDef
            int startIndex = varDef.IndexOf(nameFragmentStart);
            // The first "<name>…</name>" pair is taken as the variable's name. That name comes
            // from the definition, not from VariableName.
            int endIndex = varDef.IndexOf(nameFragmentEnd);

            // Example: for "<name>Old</name>", startIndex is 0, endIndex is 9, and the length is
            // 9-0-6=3, giving "Old". Every identical "<name>Old</name>" is then rewritten.
            string varName = varDef.Substring(startIndex + nameFragmentStart.Length, endIndex - startIndex - nameFragmentStart.Length);

            //create format for replacement string
            string nameFormat = string.Format(@"{0}{1}{2}", nameFragmentStart, @"{0}", nameFragmentEnd);
            //do the replacement
            varDef = varDef.Replace(string.Format(nameFormat, varName), string.Format(nameFormat, NewVariableName));

            //header
            varDef = string.Format(@"<?xml version=""1.0"" encoding=""UTF-8""?><request>{0}</request>", varDef);

            //make the call          
            string urlString = string.Format("{0}//{1}:{2}/{4}/{5}/{3}", theSession.Protocol(), theSession.IP, theSession.Port, VariableName, SERVICE_ENDPOINT, VARIABLES_FRAGMENT);
            // PUT goes to the old name's URL. The new name appears only inside the body.
            string method = "PUT";
            HttpWebRequest theWebRequest = this.GetHttpWebRequest(urlString, method, theSession);

            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            byte[] data = encoding.GetBytes(varDef);
            // post data is sent as a stream
            theWebRequest.ContentType = "application/x-www-form-urlencoded";
            theWebRequest.ContentLength = data.Length;
            Stream stream = theWebRequest.GetRequestStream();
            stream.Write(data, 0, data.Length);
            stream.Flush();
            stream.Close();

            //get response
            XmlElement response = this.GetXmlResponse(theWebRequest, theResult);

            //check for errors
            if (theResult.Error == true)
            {
                if (theResult.ErrorMessage.Equals("Object does not exist!"))
                {
                    theResult.ErrorMessage = string.Format(R.VariableNotExist_f, VariableName);
                }
                return theResult;
            }

            //get return data (none)
            return theResult;
        }
        #endregion


        #region Web requests

        /// <summary>
        /// Gets an HttpWebRequest object with the headers set according to the session construct
        /// </summary>
        /// <param name="URL">Target URL</param>
        /// <param name="Method">POST or GET</param>
        /// <param name="theSession"></param>
        /// <returns>Constructed HttpWebRequest</returns>
        internal HttpWebRequest GetHttpWebRequest(string URL, string Method, SkybotSessionConstruct theSession)
        {
            //prepare a new webrequest for the provided URL
            if (theSession.UseHttps)
            {
                // ServerCertificateValidationCallback is static and process-wide. Removing
                // CertCheck before adding it keeps a single subscription however many requests are
                // built, and removing a handler that is not subscribed does nothing.
                ServicePointManager.ServerCertificateValidationCallback -= CertCheck;
                ServicePointManager.ServerCertificateValidationCallback += new System.Net.Security.RemoteCertificateValidationCallback(CertCheck);
            }
            // A new request is built per call because an HttpWebRequest can be sent only once.
            // Credentials are set as a Basic header up front, so no challenge round trip is
            // needed.
            HttpWebRequest theHttpWebRequest = (HttpWebRequest)HttpWebRequest.Create(URL);

            //assign the method
            theHttpWebRequest.Method = Method;
            
            //grab the credentials out of the Session object
            theHttpWebRequest.Headers["Authorization"] = "Basic " + Convert.ToBase64String(
                System.Text.Encoding.Default.GetBytes(string.Format("{0}:{1}", theSession.UserName, theSession.Password)));

            //test for proxy
            ProxyConstruct proxy = theSession.Proxy;
            if (proxy != null)
            {
                // Only Http proxies are applied. For any other type the request keeps its default
                // proxy settings.
                if (proxy.Type == ProxyType.Http)
                {
                    WebProxy theProxy = new WebProxy(proxy.Server, proxy.Port);
                    // Proxy credentials are set only when both the user name and the password are
                    // non-empty.
                    if ((!String.IsNullOrEmpty(proxy.Username)) && (!String.IsNullOrEmpty(proxy.Password)))
                    {
                        theProxy.Credentials = new NetworkCredential(proxy.Username, proxy.Password);
                    }
                    theHttpWebRequest.Proxy = theProxy;
                }
            }

            return theHttpWebRequest;

        }

        /// <summary>
        /// Performs the passed in HttpWebRequest.  Errors are wrapped into a SkybotResultConstruct and returned to caller via parameter.
        /// </summary>
        /// <param name="theHttpWebRequest">HttpWebRequest to execute</param>
        /// <param name="theResult">Result object in which to store errors and from which to read parameters from previous calls</param>
        internal HttpWebResponse GetHttpWebResponse(HttpWebRequest theHttpWebRequest, SkybotResultConstruct theResult)
        {
            //perform HttpWebRequest
            HttpWebResponse theResponse = null;
            // Only WebException is caught here, so any other exception reaches the caller.
            try
            {
                theResponse = (HttpWebResponse)theHttpWebRequest.GetResponse();
            }
            catch (System.Net.WebException e)
            {
                // Connect failures, closed connections and 401 responses throw ActivityException
                // with a specific SkybotError. Every other WebException is recorded in theResult
                // instead.
                if (e.Status == WebExceptionStatus.ConnectFailure)
                {
                    throw new ActivityException(SkybotError.BadIP, R.BadIP);
                }

                if (e.Status == WebExceptionStatus.ConnectionClosed)
                {
                    throw new ActivityException(SkybotError.BadPort, R.BadPort);
                }

                // The && short-circuits, so e.Response is cast only for protocol errors, which
                // carry a response.
                if (e.Status == WebExceptionStatus.ProtocolError && ((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new ActivityException(SkybotError.WrongUser, R.WrongUser);
                }
                    // In this case the returned response is null and Error is true. GetXmlResponse
                    // relies on that order of checks.
                    theResult.Error = true;
                    theResult.ErrorMessage = e.Message;
            }

            //return response
            return theResponse;
        }


        /// <summary>
        /// Performs the passed in HttpWebRequest. Generic errors are handled via GetHttpWebResponse method.
        /// </summary>
        /// <param name="theHttpWebRequest">HttpWebRequest to execute</param>
        /// <param name="theResult">Result object in which to store errors and from which to read parameters from previous calls</param>
        internal XmlElement GetXmlResponse(HttpWebRequest theHttpWebRequest, SkybotResultConstruct theResult)
        {
            string theContent = String.Empty;
            // Errors from the HTTP layer are written into theResult and checked immediately below.
            HttpWebResponse theResponse = GetHttpWebResponse(theHttpWebRequest, theResult);

            //test for HttpWebRequest error
            if (theResult.Error == true)
                return null;

            // The whole body is read as text and the reader is disposed before parsing.
            using (StreamReader reader = new StreamReader(theResponse.GetResponseStream()))
            {
                theContent = reader.ReadToEnd();
            }

            XmlDocument theXML = new XmlDocument();
            // With no resolver, external DTDs and entities named in the response are not fetched.
            theXML.XmlResolver = null;
            theXML.Load(new StringReader(theContent));
            XmlElement response = theXML.DocumentElement;

            //test for Skybot error
            XmlNode theResultNode = response.SelectSingleNode(@"/response/result");
            // The comparison ignores case. If the /response/result node is missing,
            // SelectSingleNode returns null and this line throws.
            if (theResultNode.InnerText.ToLower() == "failed")
            {
                theResult.Error = true;
                // The first message's content becomes ErrorMessage. That text is what callers
                // compare with "Object does not exist!".
                theResult.ErrorMessage = response.SelectSingleNode(@"/response/messages/message[1]/content").InnerText;
                return null;
            }

            //return response
            return response;
        }
        #endregion

        #region Handle certificate validation challenges
        /// <summary>
        /// Accepts a certificate only when validation reported no policy errors, the same outcome
        /// as the default check.
        /// </summary>
        private static bool CertCheck(object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors error)
        {
            return error == System.Net.Security.SslPolicyErrors.None;
        }
        #endregion

        public void Dispose()
        {
            //implemented only for ISkybot, which is iDisposable
        }
    }
}
