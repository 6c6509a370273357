// Stand-in for the game's servers (sign-in service, PlayerIO services, Photon services): answers each request from one small store, loaded from store.json beside it; answers reach the client on the next frame. A serial key is always refused.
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
            { "LoadGarageData", (user, m) => GarageData(user, m.Type) },
            { StringDecoder.GetString(28932633), (user, m) => Message.Create(m.Type, (uint)Player(user)["garageSlotLimit"]) },
            { StringDecoder.GetString(28932834), (user, m) => Machine(m.Type, m.GetUInt(0)) },
            { "SelectGarage", (user, m) => { Player(user)["currentGarage"] = Number(m.GetUInt(0)); return Message.Create(m.Type); } },
            { "RenameRobot", (user, m) => { Player(user)["garages"][(int)Player(user)["currentGarage"]]["name"] = m.GetString(0); return Message.Create(m.Type); } },
            { "BuyGarageSlot", (user, m) => Message.Create(m.Type, BuyGarageSlot(user)) },
            { "LoadColorPalette", (user, m) => Message.Create(m.Type, Palette()) },
            { "LoadCubeInventory", (user, m) => Inventory(user, m.Type) },
            { "GetIsFirstBattle", (user, m) => Message.Create(m.Type, (bool)Player(user)["firstBattle"]) },
            { StringDecoder.GetString(28931746), (user, m) => Message.Create(m.Type, SetThumbnailVersion(user, m.GetUInt(1), m.GetUInt(2))) },
        };

        static readonly Dictionary<(string, byte), Func<string, OperationRequest, OperationResponse>> _operations = new Dictionary<(string, byte), Func<string, OperationRequest, OperationResponse>>
        {
            { ("services", 30), (user, op) => new OperationResponse { OperationCode = op.OperationCode } },
            { ("battle", 253), (user, op) => GameEvent(user, op) },
            { ("services", 7), (user, op) => TierData(op) },
            { ("services", 32), (user, op) => SaveMachineColor(user, op) },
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
        }

        static JsonNode Player(string userId)
        {
            return Store["players"][userId];
        }

        public static void Later(Action answer)
        {
            _due.Add(answer);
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

        // The bays: the current one and a new bay's price, then each robot's id, name, cube count, rating and mega seat.
        static Message GarageData(string userId, string type)
        {
            JsonNode player = Player(userId);
            Message reply = Message.Create(type, (uint)player["currentGarage"], (uint)Store["garageSlotCost"]);
            foreach (JsonNode garage in player["garages"].AsArray())
            {
                reply.Add((uint)garage["machineId"], (string)garage["name"], (uint)garage["cubes"].AsArray().Count, (float)garage["rating"], (bool?)garage["mega"] ?? false);
            }
            return reply;
        }

        // Any player's robot, by id: id, name, model, tier, cube count, armour tier, weapon category and class.
        static Message Machine(string type, uint machineId)
        {
            JsonNode garage = FindMachine(Store["players"], machineId);
            if (garage == null)
            {
                return Message.Create(StringDecoder.GetString(28887009), "No robot " + machineId);
            }
            return Message.Create(type, machineId, (string)garage["name"], MachineModel(garage["cubes"]), (uint)garage["tier"], (uint)garage["cubes"].AsArray().Count,
                (uint)garage["tier"], (uint?)garage["weapon"] ?? 0u, (int?)garage["class"] ?? 0);
        }

        static JsonNode FindMachine(JsonNode players, uint machineId)
        {
            foreach (KeyValuePair<string, JsonNode> player in players.AsObject())
            {
                foreach (JsonNode garage in (player.Value["garages"] ?? new JsonArray()).AsArray())
                {
                    if ((uint)garage["machineId"] == machineId)
                    {
                        return garage;
                    }
                }
            }
            return null;
        }

        // A number as the store file holds one, readable as any number type.
        static JsonNode Number(long value)
        {
            return JsonNode.Parse(value.ToString());
        }

        static JsonNode OwnMachine(string userId, uint machineId)
        {
            foreach (JsonNode garage in Player(userId)["garages"].AsArray())
            {
                if ((uint)garage["machineId"] == machineId)
                {
                    return garage;
                }
            }
            return null;
        }

        // The wallet pays the bay's price if it holds enough; the new bay gets a copy of the store's new robot, under the next free id.
        static bool BuyGarageSlot(string userId)
        {
            JsonNode player = Player(userId);
            uint cost = (uint)Store["garageSlotCost"];
            if ((uint)player["wallet"] < cost)
            {
                return false;
            }
            player["wallet"] = Number((uint)player["wallet"] - cost);
            uint id = 0;
            foreach (KeyValuePair<string, JsonNode> owner in Store["players"].AsObject())
            {
                foreach (JsonNode garage in (owner.Value["garages"] ?? new JsonArray()).AsArray())
                {
                    id = Math.Max(id, (uint)garage["machineId"]);
                }
            }
            JsonNode robot = Store["newGarage"].DeepClone();
            robot["machineId"] = Number(id + 1);
            player["garages"].AsArray().Add(robot);
            return true;
        }

        // Each colour as ColorPaletteData reads it: diffuse, specular and overlay RGB, then the premium flag.
        static byte[] Palette()
        {
            var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(Store["palette"].AsArray().Count);
                foreach (JsonNode colour in Store["palette"].AsArray())
                {
                    for (int i = 0; i < 9; i++)
                    {
                        writer.Write((byte)colour[i]);
                    }
                    writer.Write((int)colour[9] != 0);
                }
            }
            return stream.ToArray();
        }

        static Message Inventory(string userId, string type)
        {
            Message reply = Message.Create(type);
            foreach (KeyValuePair<string, JsonNode> item in Player(userId)["inventory"].AsObject())
            {
                reply.Add(uint.Parse(item.Key), (uint)item.Value);
            }
            return reply;
        }

        // -1 when the player's robot took the version, 0 when the player has no such robot.
        static int SetThumbnailVersion(string userId, uint machineId, uint version)
        {
            JsonNode garage = OwnMachine(userId, machineId);
            if (garage == null)
            {
                return 0;
            }
            garage["thumbnailVersion"] = Number(version);
            return -1;
        }

        // The tier table by tier number, each tier's columns as the store holds them.
        static OperationResponse TierData(OperationRequest request)
        {
            var tiers = new Dictionary<string, Hashtable>();
            foreach (KeyValuePair<string, JsonNode> tier in Store["tiers"].AsObject())
            {
                var columns = new Hashtable();
                foreach (KeyValuePair<string, JsonNode> column in tier.Value.AsObject())
                {
                    columns[column.Key] = column.Value.GetValueKind() == System.Text.Json.JsonValueKind.String ? (object)(string)column.Value : (double)column.Value;
                }
                tiers[tier.Key] = columns;
            }
            return new OperationResponse { OperationCode = request.OperationCode, Parameters = new Dictionary<byte, object> { { 1, tiers } } };
        }

        // The colour map gives each of the robot's cubes, in layout order, its palette index.
        static OperationResponse SaveMachineColor(string userId, OperationRequest request)
        {
            JsonNode garage = OwnMachine(userId, uint.Parse((string)request.Parameters[31]));
            if (garage == null)
            {
                return new OperationResponse { OperationCode = request.OperationCode, ReturnCode = -1, DebugMessage = "No robot " + request.Parameters[31] + " in the garage" };
            }
            var colours = (byte[])request.Parameters[33];
            JsonArray cubes = garage["cubes"].AsArray();
            for (int i = 0; i < colours.Length && i < cubes.Count; i++)
            {
                cubes[i][5] = Number(colours[i]);
            }
            return new OperationResponse { OperationCode = request.OperationCode };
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
