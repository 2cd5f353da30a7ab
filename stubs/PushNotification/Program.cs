// Push-notification server stand-in for this project's tests and local runs: not the real
// notification server. POST /PushSingleNotification takes the notification as JSON, appends it as
// one line to the file named on the command line, prints it, and answers a NotificationResponse
// whose NID counts the notifications received.
//   usage: PushNotification <notifications file> [port]
using System.Net;
using System.Text;
using System.Text.Json;

if (args.Length < 1)
{
    Console.Error.WriteLine("usage: PushNotification <notifications file> [port]");
    return 2;
}
string file = Path.GetFullPath(args[0]);
int port = args.Length > 1 ? int.Parse(args[1]) : 5080;
var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"Push-notification stand-in on 127.0.0.1:{port}, notifications in {args[0]}");
int received = File.Exists(file) ? File.ReadAllLines(file).Length : 0;

while (true)
{
    var context = listener.GetContext();
    var request = context.Request;
    var response = context.Response;
    string reply;
    if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/PushSingleNotification")
    {
        string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
        try
        {
            string line = JsonSerializer.Serialize(JsonDocument.Parse(body).RootElement);
            File.AppendAllText(file, line + "\n");
            Console.WriteLine(line);
            received++;
            reply = JsonSerializer.Serialize(new { FlagCode = 0, GlobalCode = 0, NID = received, Message = "Notification sent" });
        }
        catch (JsonException ex)
        {
            response.StatusCode = 400;
            reply = JsonSerializer.Serialize(new { FlagCode = 1, GlobalCode = 1, NID = 0, Message = ex.Message });
        }
    }
    else
    {
        response.StatusCode = 404;
        reply = JsonSerializer.Serialize(new { FlagCode = 1, GlobalCode = 1, NID = 0, Message = "Not found" });
    }
    var data = Encoding.UTF8.GetBytes(reply);
    response.ContentType = "application/json";
    response.ContentLength64 = data.Length;
    response.OutputStream.Write(data);
    response.Close();
}
