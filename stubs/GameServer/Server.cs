// Stand-in for the game's server: the HTTP side. Listens on 127.0.0.1, reads the game's forms,
// hands them to Api and writes {"status": code, "data": ...}; also serves /master/<version>.zip,
// the players' photos at /photo/<user_id>, the web pages, and the stage data files at
// /stage/<file> from the stage/ folder beside master/ (the stage cache server's part).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    /// <summary>Starts the stand-in in this process, e.g. from a test: GameServerHost.Start(0) picks a free port.</summary>
    public static class GameServerHost
    {
        public static Server Start(int port) { return new Server(port, null); }
        public static Server Start(int port, string masterFolder) { return new Server(port, masterFolder); }
    }

    public class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Api api;
        readonly Thread thread;

        /// <summary>The in-memory state; lock it when changing more than one setting at a time.</summary>
        public State State { get; }
        public MasterFiles Master { get; }
        public int Port { get; }
        public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }
        /// <summary>Prints one line per request to standard output.</summary>
        public bool Verbose;

        public Server(int port, string masterFolder)
        {
            if (port == 0) {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            State = new State();
            Master = new MasterFiles(MasterFiles.Locate(masterFolder));
            api = new Api(State, Master);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            thread = new Thread(Loop) { IsBackground = true, Name = "GameServer" };
            thread.Start();
        }

        public void Stop()
        {
            if (!listener.IsListening) return;
            listener.Stop();
            listener.Close();
        }

        public void Dispose() { Stop(); }

        void Loop()
        {
            while (listener.IsListening) {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch (Exception) { break; }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            int code = 500;
            try {
                string path = Uri.UnescapeDataString(req.Url.AbsolutePath).TrimStart('/');
                string baseUrl = "http://" + (req.Headers["Host"] ?? ("127.0.0.1:" + Port)) + "/";
                if (path.StartsWith("master/") && path.EndsWith(".zip")) {
                    code = ServeMaster(ctx, path.Substring(7, path.Length - 11));
                } else if (path.StartsWith("photo/")) {
                    code = ServePhoto(ctx, path.Substring(6));
                } else if (path.StartsWith("stage/")) {
                    string name = path.Substring(6);
                    string file = Path.Combine(Path.GetDirectoryName(Master.Folder.TrimEnd('/', '\\')), "stage", name);
                    code = name == Path.GetFileName(name) && File.Exists(file)
                        ? Write(ctx, 200, "text/csv", File.ReadAllBytes(file))
                        : Write(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("no such stage file: " + name));
                } else {
                    var form = ReadForm(req);
                    string page = null;
                    if (req.HttpMethod == "GET") lock (State) page = api.Page(path, form);
                    if (page != null) {
                        code = Write(ctx, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(page));
                        if (Verbose) Console.WriteLine("GameServer: GET " + req.Url.PathAndQuery + " -> " + code);
                        return;
                    }
                    ApiResult result;
                    lock (State) result = api.Handle(path, form, baseUrl);
                    if (result == null) {
                        code = Write(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("no such route: /" + path));
                    } else {
                        var body = new JsonObject { ["status"] = result.Status, ["data"] = result.Data };
                        code = Write(ctx, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(body.ToJsonString()));
                    }
                }
            } catch (Exception e) {
                Console.Error.WriteLine("GameServer: " + e);
                try { Write(ctx, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message)); } catch (Exception) { }
            }
            if (Verbose) Console.WriteLine("GameServer: " + req.HttpMethod + " " + req.Url.PathAndQuery + " -> " + code);
        }

        int ServeMaster(HttpListenerContext ctx, string version)
        {
            var zip = Master.Find(version);
            if (zip == null) return Write(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("no such master: " + version));
            var h = ctx.Request.Headers;
            ctx.Response.Headers["ETag"] = zip.ETag;
            ctx.Response.Headers["Last-Modified"] = zip.LastModified.ToString("R");
            if (MasterFiles.NotModified(zip, h["If-None-Match"], h["ETag"], h["If-Modified-Since"])) {
                return Write(ctx, 304, null, null);
            }
            return Write(ctx, 200, "application/zip", zip.Bytes);
        }

        int ServePhoto(HttpListenerContext ctx, string id)
        {
            string photo = null;
            int userId;
            lock (State) {
                var user = int.TryParse(id, out userId) ? State.ByUserId(userId) : null;
                if (user != null) photo = user.Photo;
            }
            if (photo == null) return Write(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("no photo"));
            byte[] bytes = Convert.FromBase64String(photo);
            bool png = bytes.Length > 3 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
            return Write(ctx, 200, png ? "image/png" : "image/jpeg", bytes);
        }

        static int Write(HttpListenerContext ctx, int code, string type, byte[] body)
        {
            var res = ctx.Response;
            res.StatusCode = code;
            if (type != null) res.ContentType = type;
            if (body != null) {
                res.ContentLength64 = body.Length;
                res.OutputStream.Write(body, 0, body.Length);
            }
            res.Close();
            return code;
        }

        /// <summary>The query string and the body's fields (url-encoded, or multipart as WWWForm may send).</summary>
        static Dictionary<string, string> ReadForm(HttpListenerRequest req)
        {
            var form = new Dictionary<string, string>();
            ParseUrlEncoded(req.Url.Query.TrimStart('?'), form);
            if (!req.HasEntityBody) return form;
            string body;
            using (var reader = new StreamReader(req.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            string type = req.ContentType ?? "";
            int b = type.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (type.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase) && b >= 0) {
                ParseMultipart(body, "--" + type.Substring(b + 9).Trim('"'), form);
            } else {
                ParseUrlEncoded(body, form);
            }
            return form;
        }

        static void ParseUrlEncoded(string text, Dictionary<string, string> form)
        {
            foreach (var pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq), value = eq < 0 ? "" : pair.Substring(eq + 1);
                form[Uri.UnescapeDataString(key.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
            }
        }

        static void ParseMultipart(string body, string boundary, Dictionary<string, string> form)
        {
            foreach (var part in body.Split(boundary)) {
                int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (split < 0) continue;
                string head = part.Substring(0, split);
                int n = head.IndexOf("name=\"", StringComparison.OrdinalIgnoreCase);
                if (n < 0) continue;
                string name = head.Substring(n + 6, head.IndexOf('"', n + 6) - n - 6);
                string value = part.Substring(split + 4);
                if (value.EndsWith("\r\n")) value = value.Substring(0, value.Length - 2);
                form[name] = value;
            }
        }
    }
}
