// Plain stand-in for the ad server's network-choice endpoint (POST /3): it picks the network for the
// requested ad type from a table (networks.json: adType -> adID, failOverAdID) and answers in the
// form the plug-in reads, Base64 of the gzip of the JSON lacking its first eight bytes.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

public class AdServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly JsonNode table;

    /// <summary>
    /// Listens on 127.0.0.1 at the port; networksJson is the table's JSON text.
    /// </summary>
    public AdServer(int port, string networksJson)
    {
        table = JsonNode.Parse(networksJson);
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(Serve);
    }

    public static void Main(string[] args)
    {
        string networksJson = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "networks.json"));
        using (new AdServer(int.Parse(args[0]), networksJson))
        {
            Console.WriteLine("Ad server listening on 127.0.0.1:" + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }
            Answer(context.Request, context.Response);
        }
    }

    void Answer(HttpListenerRequest request, HttpListenerResponse response)
    {
        if (request.HttpMethod != "POST" || request.Url.AbsolutePath != "/3")
        {
            response.StatusCode = 404;
            response.Close();
            return;
        }
        string adType;
        try
        {
            string body = new StreamReader(request.InputStream).ReadToEnd();
            using (GZipStream gzip = new GZipStream(new MemoryStream(Convert.FromBase64String(body)), CompressionMode.Decompress))
            {
                adType = JsonNode.Parse(gzip)["adType"].ToString();
            }
        }
        catch (Exception)
        {
            response.StatusCode = 400;
            response.Close();
            return;
        }

        JsonObject answer = new JsonObject();
        JsonNode network = table[adType];
        if (network != null)
        {
            answer["message"] = "completed";
            answer["adID"] = network["adID"].DeepClone();
            answer["failOverAdID"] = network["failOverAdID"].DeepClone();
            answer["sessionToken"] = Guid.NewGuid().ToString("N");
        }
        else
        {
            answer["message"] = "no fill";
        }

        MemoryStream compressed = new MemoryStream();
        using (GZipStream gzip = new GZipStream(compressed, CompressionMode.Compress, true))
        {
            gzip.Write(Encoding.UTF8.GetBytes(answer.ToJsonString()));
        }
        byte[] gzipped = compressed.ToArray();
        byte[] text = Encoding.ASCII.GetBytes(Convert.ToBase64String(gzipped, 8, gzipped.Length - 8));
        response.AddHeader("Content-Encoding", "gzip");
        response.ContentType = "text/plain";
        response.OutputStream.Write(text);
        response.Close();
    }

    public void Dispose()
    {
        listener.Close();
    }
}
