// Stand-in for the game's servers (sign-in service, PlayerIO services, Photon services): answers each request from one small store, loaded from store.json beside it; answers and the events it sends reach the client on the next frame. A serial key is always refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using ExitGames.Client.Photon;
using PlayerIOClient;

namespace Server
{
    internal enum SignInResult
    {
        Ok,
        UnknownUser,
        WrongPassword
    }

    internal static class GameServer
    {
        static JsonObject _store;
        static readonly Dictionary<string, string> _tokens = new Dictionary<string, string>();
        static readonly List<Action> _due = new List<Action>();
        static readonly List<string> _room = new List<string>();
        static readonly List<(string, byte, Action<EventData>)> _listeners = new List<(string, byte, Action<EventData>)>();

        static readonly Dictionary<string, Func<string, Message, Message>> _messages = new Dictionary<string, Func<string, Message, Message>>
        {
            { "CheckVersion", (user, m) => Message.Create("CheckVersion", (int)Store["gameVersion"], "none", 0) },
            { StringDecoder.GetString(28936179), (user, m) => Message.Create(m.Type) },
            { "GetMaintenance", (user, m) => Message.Create(m.Type, (bool)Store["maintenance"]["active"], (string)Store["maintenance"]["message"]) },
            { "ValidateUser", (user, m) => Message.Create(m.Type, (int)Player(user)["quality"][0], (int)Player(user)["quality"][1]) },
            { "GetUserProfile", (user, m) => UserProfile(user, m.Type) },
            { "LoadCurrentMachine", (user, m) => Message.Create(m.Type, MachineModel(Player(user)["garages"][(int)Player(user)["currentGarage"]]["cubes"])) },
            { StringDecoder.GetString(28933942), (user, m) => Message.Create(StringDecoder.GetString(28887009), "The serial key \"" + m.GetString(0) + "\" is not valid") },
            { "LoadUnlockLevels", (user, m) => UnlockLevels(m.Type) },
            { "LoadUnlockedItems", (user, m) => UnlockedItems(user, m.Type) },
            { "LoadPlayerStats", (user, m) => Message.Create(m.Type, (int)Player(user)["playedGames"], (int)Store["battle"]["trackedGames"]) },
        };

        static readonly Dictionary<(string, byte), Func<string, OperationRequest, OperationResponse>> _operations = new Dictionary<(string, byte), Func<string, OperationRequest, OperationResponse>>
        {
            { ("services", 30), (user, op) => new OperationResponse { OperationCode = op.OperationCode } },
            { ("battle", 253), (user, op) => GameEvent(user, op) },
            { ("battle", 255), (user, op) => JoinBattle(user, op) },
            { ("services", 35), (user, op) => AutoRegenSettings(op) },
        };

        static GameServer()
        {
            UnityEngine.EngineLoop.frameTasks.Add(Deliver);
        }

        public static JsonObject Store
        {
            get
            {
                if (_store == null)
                {
                    _store = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "store.json"))).AsObject();
                }
                return _store;
            }
        }

        // Loads the store again from its file, dropping what requests have written.
        public static void Reset()
        {
            _store = null;
            _tokens.Clear();
            _due.Clear();
            _room.Clear();
            _listeners.Clear();
        }

        static JsonNode Player(string userId)
        {
            return Store["players"][userId];
        }

        public static void Later(Action answer)
        {
            _due.Add(answer);
        }

        // A client's listener for the events of a code a service sends.
        public static void Listen(string service, byte code, Action<EventData> listener)
        {
            _listeners.Add((service, code, listener));
        }

        // Sends an event to the service's listeners of its code; it reaches them on the next frame.
        public static void Send(string service, EventData eventData)
        {
            foreach ((string, byte, Action<EventData>) listener in _listeners.ToArray())
            {
                if (listener.Item1 == service && listener.Item2 == eventData.Code)
                {
                    Later(() => listener.Item3(eventData));
                }
            }
        }

        static void Deliver()
        {
            Action[] due = _due.ToArray();
            _due.Clear();
            foreach (Action answer in due)
            {
                answer();
            }
        }

        // The sign-in service: checks the stored BCrypt hash and hands out a PlayerIO token.
        public static SignInResult SignIn(string username, string password, out Dictionary<string, object> response)
        {
            response = null;
            JsonNode account = Store["signIn"][username];
            if (account == null)
            {
                return SignInResult.UnknownUser;
            }
            if (!BCrypt.Net.BCrypt.Verify(password, (string)account["hash"]))
            {
                return SignInResult.WrongPassword;
            }
            string token = Guid.NewGuid().ToString("N");
            _tokens[token] = (string)account["userId"];
            response = new Dictionary<string, object>
            {
                { "Username", username },
                { "UserTags", new List<object>() },
                { "PlayerIOConnect", new Dictionary<string, object> { { "type", "token" }, { "token", token } } },
            };
            return SignInResult.Ok;
        }

        public static void Migrate(string userId, string passwordHash)
        {
            Store["signIn"][userId] = new JsonObject { ["hash"] = passwordHash, ["userId"] = userId };
        }

        public static bool LinkSteam(string username, string password, ulong steamId)
        {
            JsonNode account = Store["signIn"][username];
            string key = steamId.ToString();
            if (account == null || !BCrypt.Net.BCrypt.Verify(password, (string)account["hash"]) || (Store["steamLinks"][key] != null && (string)Store["steamLinks"][key] != username))
            {
                return false;
            }
            Store["steamLinks"][key] = username;
            return true;
        }

        // PlayerIO's sign-in: a token from the sign-in service, or the classic name and password.
        public static string AuthenticatePlayerIO(Dictionary<string, string> arguments, out string userId)
        {
            userId = null;
            string token;
            if (arguments.TryGetValue("token", out token))
            {
                return _tokens.TryGetValue(token, out userId) ? null : "Invalid authentication token";
            }
            JsonNode account = Store["playerIO"][arguments["username"]];
            if (account == null)
            {
                return "UnknownUser: no account named " + arguments["username"];
            }
            if (!BCrypt.Net.BCrypt.Verify(arguments["password"], (string)account["hash"]))
            {
                return "InvalidPassword: the password is wrong";
            }
            userId = (string)account["userId"];
            return null;
        }

        public static IEnumerable<Message> HandleMessage(string userId, string roomType, Message message)
        {
            Func<string, Message, Message> handler;
            if (_messages.TryGetValue(message.Type, out handler))
            {
                yield return handler(userId, message);
            }
            else
            {
                yield return Message.Create(StringDecoder.GetString(28887009), "Unknown message " + message.Type);
            }
        }

        public static OperationResponse HandleOperation(string service, string userId, OperationRequest request)
        {
            Func<string, OperationRequest, OperationResponse> handler;
            if (_operations.TryGetValue((service, request.OperationCode), out handler))
            {
                return handler(userId, request);
            }
            return new OperationResponse { OperationCode = request.OperationCode, ReturnCode = -1, DebugMessage = "Unknown operation " + request.OperationCode };
        }

        // A robot's cubes ([type, x, y, z, rotation, colour] each) as model bytes: the count, then a
        // cube's type in 4 bytes and the rest a byte each.
        static byte[] MachineModel(JsonNode cubes)
        {
            var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(cubes.AsArray().Count);
                foreach (JsonNode cube in cubes.AsArray())
                {
                    writer.Write((uint)cube[0]);
                    for (int i = 1; i < 6; i++)
                    {
                        writer.Write((byte)cube[i]);
                    }
                }
            }
            return stream.ToArray();
        }

        // The game server's side of a match: each event a client raises is recorded in the log.
        static OperationResponse GameEvent(string userId, OperationRequest request)
        {
            var networkEvent = (NetworkEvents.NetworkEvent)(byte)request.Parameters[244];
            UnityEngine.Debug.Log("Game server got " + networkEvent + " from " + userId + ": " + ((byte[])request.Parameters[245]).Length + " bytes at " + UnityEngine.Time.time.ToString("0.00") + " s");
            return new OperationResponse { OperationCode = request.OperationCode };
        }

        // The match's room: a player who joins keeps the slot of its first join and gets the actor
        // number after it and the spawn point of that slot (parameters 254, 2, 3 and 4, its name).
        static OperationResponse JoinBattle(string userId, OperationRequest request)
        {
            if (!_room.Contains(userId))
            {
                _room.Add(userId);
            }
            int slot = _room.IndexOf(userId);
            JsonArray spawnPoints = Store["battle"]["spawnPoints"].AsArray();
            JsonArray point = spawnPoints[slot % spawnPoints.Count].AsArray();
            UnityEngine.Debug.Log("Game server: " + userId + " joined the " + request.Parameters[1] + " room in slot " + slot);
            var response = new OperationResponse { OperationCode = request.OperationCode };
            response[254] = slot + 1;
            response[2] = slot;
            response[3] = new[] { (float)point[0], (float)point[1], (float)point[2] };
            response[4] = userId;
            return response;
        }

        // The automatic health regeneration's settings (autoRegen): the delay after a hit as a float,
        // then the health a second as an int, under parameter 37.
        static OperationResponse AutoRegenSettings(OperationRequest request)
        {
            var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write((float)Store["autoRegen"]["delay"]);
                writer.Write((int)Store["autoRegen"]["healthPerSecond"]);
            }
            var response = new OperationResponse { OperationCode = request.OperationCode };
            response[37] = stream.ToArray();
            return response;
        }

        static Message UnlockLevels(string type)
        {
            Message reply = Message.Create(type);
            foreach (KeyValuePair<string, JsonNode> item in Store["unlockLevels"].AsObject())
            {
                reply.Add(uint.Parse(item.Key), (uint)item.Value);
            }
            return reply;
        }

        static Message UnlockedItems(string userId, string type)
        {
            Message reply = Message.Create(type);
            foreach (JsonNode item in Player(userId)["unlockedItems"].AsArray())
            {
                reply.Add((uint)item);
            }
            return reply;
        }

        static Message UserProfile(string userId, string type)
        {
            JsonNode player = Player(userId);
            Message reply = Message.Create(type);
            foreach (JsonNode value in player["settings"].AsArray())
            {
                reply.Add((int)value);
            }
            reply.Add((int)player["group"]);
            return reply;
        }
    }
}
