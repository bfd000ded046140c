// Stand-in for a Skybot (Automate Schedule) server's XML web services: the real one is a scheduler
// that commands agents on other machines and can't be had here. It serves the routes that
// SkybotClient calls under /automate-schedule/ws/, on 127.0.0.1 only, from state held in memory
// and seeded from a data file. Every answer is computed from that state and the request.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Fields = System.Collections.Generic.OrderedDictionary<string, string>;

namespace SkybotServer
{
    public sealed class SkybotServer : IDisposable
    {
        private const string Root = "/automate-schedule/ws/";
        private const string NotFound = "Object does not exist!";

        // The field that each GET verb sets, and its new value.
        private static readonly Dictionary<string, (string Field, string Value)> Switches = new Dictionary<string, (string, string)>
        {
            ["hold"] = ("held", "true"),
            ["release"] = ("held", "false"),
            ["hold_job_queue"] = ("held", "true"),
            ["release_job_queue"] = ("held", "false"),
            ["enable"] = ("enabled", "true"),
            ["disable"] = ("enabled", "false"),
        };

        private readonly HttpListener listener = new HttpListener();
        private readonly string authorization;
        private readonly TimeSpan runTime;
        private readonly TextWriter log;
        private readonly Dictionary<string, List<Fields>> collections = new Dictionary<string, List<Fields>>();
        private readonly List<(Fields Record, DateTime Started)> runs = new List<(Fields, DateTime)>();
        private int nextId = 1;

        /// <param name="runSeconds">How long a run stays Running before it is Completed.</param>
        public SkybotServer(int port, string user, string password, int runSeconds, string dataFile, TextWriter log)
        {
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            runTime = TimeSpan.FromSeconds(runSeconds);
            this.log = log;
            foreach (XElement collection in XDocument.Load(dataFile).Root.Elements())
                collections[collection.Name.LocalName] = collection.Elements().Select(r => NewRecord(r.Elements())).ToList();
        }

        public void Start()
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>
        /// The fields of an object as they stand now, or null when there is none of that name.
        /// </summary>
        public IReadOnlyDictionary<string, string> Find(string collection, string name)
        {
            lock (collections)
            {
                Fields found = collections[collection].FirstOrDefault(o => o["name"] == name);
                return found == null ? null : new Dictionary<string, string>(found);
            }
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext http;
                try { http = listener.GetContext(); }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException) { return; }
                Serve(http);
            }
        }

        private void Serve(HttpListenerContext http)
        {
            HttpListenerRequest request = http.Request;
            XElement response = null;
            string outcome = "401 unauthorized";
            http.Response.StatusCode = 401;
            if (request.Headers["Authorization"] == authorization)
            {
                lock (collections)
                    response = Answer(request);
                outcome = "404 no such route";
                http.Response.StatusCode = 404;
            }
            if (response != null)
            {
                outcome = response.Element("result").Value + " " + response.Descendants("content").FirstOrDefault()?.Value;
                http.Response.StatusCode = 200;
                http.Response.ContentType = "text/xml; charset=utf-8";
                http.Response.OutputStream.Write(Encoding.UTF8.GetBytes(response.ToString(SaveOptions.DisableFormatting)));
            }
            http.Response.Close();
            log.WriteLine("{0} {1} -> {2}", request.HttpMethod, request.RawUrl, outcome.TrimEnd());
        }

        private XElement Answer(HttpListenerRequest request)
        {
            string path = request.Url.AbsolutePath;
            if (!path.StartsWith(Root))
                return null;
            string[] parts = path.Substring(Root.Length).Split('/').Select(Uri.UnescapeDataString).ToArray();
            string method = request.HttpMethod;

            if (parts.Length == 2 && parts[0] == "job_histories" && parts[1] == "index" && method == "GET")
                return RunRecords(request.QueryString);
            if (!collections.TryGetValue(parts[0], out List<Fields> objects))
                return null;
            if (parts.Length == 1 && method == "POST")
                return Create(objects, ReadRequest(request));
            if (parts.Length == 2 && parts[1] == "index" && method == "GET")
                return Records(objects.Where(o => Matches(o, request.QueryString)));

            bool known = (parts.Length == 2 && (method == "DELETE" || method == "PUT"))
                || (parts.Length == 3 && method == "GET" && (parts[2] == "get" || Switches.ContainsKey(parts[2])
                    || (parts[2] == "run" && (parts[0] == "jobs" || parts[0] == "job_suites"))));
            if (!known)
                return null;
            int index = objects.FindIndex(o => o["name"] == parts[1]);
            if (index < 0)
                return Failed(NotFound);
            Fields target = objects[index];

            if (method == "DELETE")
            {
                objects.RemoveAt(index);
                return Success();
            }
            if (method == "PUT")
            {
                Fields replacement = NewRecord(ReadRequest(request), target["id"]);
                if (replacement["name"] != target["name"] && objects.Any(o => o["name"] == replacement["name"]))
                    return Failed("Object already exists!");
                objects[index] = replacement;
                return Success();
            }
            if (parts[2] == "get")
                return Success(new XElement("messages", new XElement("message", new XElement("requests", Element("request", target)))));
            if (parts[2] == "run")
                return Run(target, parts[0] == "job_suites");
            (string field, string value) = Switches[parts[2]];
            target[field] = value;
            return Success();
        }

        private XElement Create(List<Fields> objects, IEnumerable<XElement> fields)
        {
            Fields created = NewRecord(fields);
            if (objects.Any(o => o["name"] == created["name"]))
                return Failed("Object already exists!");
            objects.Add(created);
            return Success();
        }

        /// <summary>
        /// Unlike the real scheduler, which has an agent run the job, a run here only adds a
        /// history record with the next id as its run number. Nothing is executed, and the run's
        /// status is derived from elapsed time alone in RunRecords.
        /// </summary>
        private XElement Run(Fields target, bool suite)
        {
            Fields run = NewRecord(Enumerable.Empty<XElement>());
            run["job_name"] = target["name"];
            run["job_id"] = suite ? "0" : target["id"];
            run["job_suite_id"] = suite ? target["id"] : "0";
            run["job_suite_member_job_id"] = "0";
            runs.Add((run, DateTime.UtcNow));
            return Success(new XElement("job_histories", new XElement("job_history", new XElement("run_number", run["id"]))));
        }

        private XElement RunRecords(NameValueCollection query)
        {
            foreach ((Fields record, DateTime started) in runs)
            {
                TimeSpan elapsed = DateTime.UtcNow - started;
                bool running = elapsed < runTime;
                record["job_status"] = running ? "R" : "C";
                record["job_status_translation"] = running ? "Running" : "Completed";
                record["server_running_time"] = ((int)(running ? elapsed : runTime).TotalSeconds).ToString();
            }
            List<Fields> found = runs.Select(r => r.Record).Where(r => Matches(r, query)).ToList();
            if (query["id"] != null && found.Count == 0)
                return Failed(NotFound);
            return Records(found);
        }

        private Fields NewRecord(IEnumerable<XElement> fields, string id = null)
        {
            var record = new Fields { ["id"] = id ?? (nextId++).ToString() };
            foreach (XElement field in fields.Where(f => f.Name.LocalName != "id"))
                record[field.Name.LocalName] = field.Value;
            return record;
        }

        private static IEnumerable<XElement> ReadRequest(HttpListenerRequest request)
        {
            return XDocument.Load(request.InputStream).Root.Elements();
        }

        private static bool Matches(Fields record, NameValueCollection query)
        {
            return query.AllKeys.Where(key => key != null).All(key => record.TryGetValue(key, out string value) && string.Equals(value, query[key], StringComparison.OrdinalIgnoreCase));
        }

        private static XElement Records(IEnumerable<Fields> records)
        {
            return Success(new XElement("records", records.Select(r => Element("record", r))));
        }

        private static XElement Element(string name, Fields fields)
        {
            return new XElement(name, fields.Select(f => new XElement(f.Key, f.Value)));
        }

        private static XElement Success(params object[] content)
        {
            return new XElement("response", new XElement("result", "success"), content);
        }

        private static XElement Failed(string message)
        {
            return new XElement("response", new XElement("result", "failed"),
                new XElement("messages", new XElement("message", new XElement("content", message))));
        }
    }
}
