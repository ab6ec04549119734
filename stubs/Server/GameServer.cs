// Stand-in for the game's server: HTTP on 127.0.0.1, every action a POST form, every reply JSON
// with "ok" (and "error" when refused). State is kept as JSON files in its folder:
// settings.json (notice, minimum version, open flag, bans, coupons; created with defaults, edited
// by hand) and players.json (accounts, records, mail, used coupons).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public class GameServer
{
    public class Ban { public string id, why, until; }
    public class Coupon { public string code; public int item_id, count; }
    public class Settings
    {
        public string notice = "Welcome! New costumes are waiting in the draw.";
        public bool notice_show = true;
        public string min_version = "1.0.0";
        public bool open = true;
        public List<Ban> bans = new List<Ban>();
        public List<Coupon> coupons = new List<Coupon> { new Coupon { code = "WELCOME", item_id = 1001, count = 50 } };
    }
    public class Mail
    {
        public int Id, Mail_id, Item_id, Item_count, New;
        public string Title, Subs;
        public DateTime Logtime;
    }
    public class Player
    {
        public string name, record = "";
        public List<Mail> mail = new List<Mail>();
        public List<string> coupons = new List<string>();
    }

    static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
    readonly string folder;
    HttpListener listener;
    Thread thread;

    public GameServer(string folder)
    {
        this.folder = folder;
        Directory.CreateDirectory(folder);
        if (!File.Exists(Path.Combine(folder, "settings.json"))) Write("settings.json", new Settings());
    }

    public void Start(int port)
    {
        listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        thread = new Thread(Serve) { IsBackground = true };
        thread.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    // One request at a time, so the files need no locking.
    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            Dictionary<string, object> reply = Answer(context.Request.Url.AbsolutePath.Trim('/'), HttpUtility.ParseQueryString(body));
            if (reply == null)
            {
                context.Response.StatusCode = 404;
                reply = Refuse("unknown action");
            }
            byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply, json));
            context.Response.ContentType = "application/json";
            context.Response.KeepAlive = false;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    Dictionary<string, object> Answer(string action, NameValueCollection form)
    {
        Settings settings = Read<Settings>("settings.json");
        Dictionary<string, Player> players = Read<Dictionary<string, Player>>("players.json") ?? new Dictionary<string, Player>();
        string id = form["id"] ?? "";
        Player player;
        players.TryGetValue(id, out player);
        Dictionary<string, object> reply = new Dictionary<string, object> { { "ok", true } };
        switch (action)
        {
            case "notice":
                reply["text"] = settings.notice;
                reply["show"] = settings.notice_show;
                reply["open"] = settings.open;
                reply["min_version"] = settings.min_version;
                return reply;
            case "login":
                if (id == "") return Refuse("no id");
                Ban ban = settings.bans.Find(b => b.id == id && (string.IsNullOrEmpty(b.until) || DateTime.Parse(b.until) > DateTime.Now));
                reply["banned"] = ban != null;
                if (ban != null)
                {
                    reply["why"] = ban.why;
                    reply["until"] = ban.until;
                    return reply;
                }
                if (player == null) players[id] = player = new Player();
                player.name = form["name"];
                break;
            default:
                if (action != "save" && action != "load" && action != "unregister" && action != "mail" && action != "take" && action != "coupon") return null;
                if (player == null) return Refuse("unknown player");
                break;
        }
        switch (action)
        {
            case "load":
                reply["record"] = player.record;
                reply["now"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                return reply;
            case "save":
                player.record = form["record"] ?? "";
                break;
            case "unregister":
                players.Remove(id);
                break;
            case "mail":
                reply["mail"] = player.mail;
                return reply;
            case "take":
                Mail mail = player.mail.Find(m => m.Id.ToString() == form["mail"]);
                if (mail == null || mail.New == 0) return Refuse("mail taken");
                mail.New = 0;
                break;
            case "coupon":
                string code = (form["code"] ?? "").Trim();
                Coupon coupon = settings.coupons.Find(c => string.Equals(c.code, code, StringComparison.OrdinalIgnoreCase));
                if (coupon == null) return Refuse("coupon unknown");
                if (player.coupons.Contains(coupon.code)) return Refuse("coupon used");
                player.coupons.Add(coupon.code);
                int next = 1;
                foreach (Mail m in player.mail) next = Math.Max(next, m.Id + 1);
                player.mail.Add(new Mail { Id = next, Mail_id = 0, Title = "mail_title_coupon", Subs = "mail_subs_coupon", Item_id = coupon.item_id, Item_count = coupon.count, New = 1, Logtime = DateTime.Now });
                break;
        }
        Write("players.json", players);
        return reply;
    }

    static Dictionary<string, object> Refuse(string error)
    {
        return new Dictionary<string, object> { { "ok", false }, { "error", error } };
    }

    T Read<T>(string file)
    {
        string path = Path.Combine(folder, file);
        return File.Exists(path) ? JsonSerializer.Deserialize<T>(File.ReadAllText(path), json) : default(T);
    }

    void Write(string file, object data)
    {
        File.WriteAllText(Path.Combine(folder, file), JsonSerializer.Serialize(data, json));
    }
}
