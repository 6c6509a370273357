// Stand-in for the game's servers (sign-in service, PlayerIO services, Photon services): answers each request from one small store, loaded from store.json beside it; answers reach the client on the next frame. A serial key is always refused.
// The chat and social servers keep the players connected to them and the chat rooms; they relay messages and raise events to the players concerned, and Act plays another player's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
        static readonly List<(string, string, Action<EventData>)> _listeners = new List<(string, string, Action<EventData>)>();
        static readonly Dictionary<string, List<string>> _rooms = new Dictionary<string, List<string>>();
        static readonly List<(string, byte, Action<EventData>)> _codeListeners = new List<(string, byte, Action<EventData>)>();
        static readonly List<PhotonPeer> _peers = new List<PhotonPeer>();

        static readonly Dictionary<string, Func<string, Message, Message>> _messages = new Dictionary<string, Func<string, Message, Message>>
        {
            { "CheckVersion", (user, m) => Message.Create("CheckVersion", (int)Store["gameVersion"], "none", 0) },
            { StringDecoder.GetString(28936179), (user, m) => Message.Create(m.Type) },
            { "GetMaintenance", (user, m) => Message.Create(m.Type, (bool)Store["maintenance"]["active"], (string)Store["maintenance"]["message"]) },
            { "ValidateUser", (user, m) => Message.Create(m.Type, (int)Player(user)["quality"][0], (int)Player(user)["quality"][1]) },
            { "GetUserProfile", (user, m) => UserProfile(user, m.Type) },
            { "LoadCurrentMachine", (user, m) => Message.Create(m.Type, MachineModel(Player(user)["garages"][(int)Player(user)["currentGarage"]]["cubes"])) },
            { "LoadBotMachine", (user, m) => Message.Create(m.Type, MachineModel(Store["practice"]["bot"])) },
            { StringDecoder.GetString(28933942), (user, m) => Message.Create(StringDecoder.GetString(28887009), "The serial key \"" + m.GetString(0) + "\" is not valid") },
            { "LoadUnlockLevels", (user, m) => UnlockLevels(m.Type) },
            { "LoadUnlockedItems", (user, m) => UnlockedItems(user, m.Type) },
            { "LoadPlayerStats", (user, m) => Message.Create(m.Type, (int)Player(user)["playedGames"], (int)Store["battle"]["trackedGames"]) },
            { "LoadChatSettings", (user, m) => ChatSettings(user, m.Type) },
            { "LoadPlayerLevel", (user, m) => Message.Create(m.Type, (int)Player(user)["level"], (int)Player(user)["league"], (int)Player(user)["stars"]) },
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
            { "LoadBundle", (user, m) => Bundle(m.Type, m.GetString(0), m.GetUInt(1)) },
            { "LoadWallet", (user, m) => Message.Create(m.Type, (uint)Player(user)["wallet"], (uint)Player(user)["hardWallet"]) },
            { "LoadTierFrames", (user, m) => Numbers(m.Type, TierLimits().Values) },
            { "LoadShopItems", (user, m) => ShopItems(m) },
            { "LoadShopRobot", (user, m) => ShopRobot(m.Type, m.GetUInt(0)) },
            { "BuyShopRobot", (user, m) => BuyShopRobot(user, m) },
            { "LoadShopEarnings", (user, m) => Earnings(user, m.Type, null, false) },
            { "ClaimShopEarnings", (user, m) => Earnings(user, m.Type, null, true) },
            { "RemoveShopSubmission", (user, m) => RemoveSubmission(user, m) },
            { "ReportShopItem", (user, m) => Report(user, m) },
            { StringDecoder.GetString(28931601), (user, m) => AdminSet(user, m, "featured", true) },
            { "HideShopItem", (user, m) => AdminSet(user, m, "featureHidden", true) },
            { "RestoreShopItem", (user, m) => AdminSet(user, m, "featureHidden", false) },
            { "LoadAbuseNotices", (user, m) => AbuseNotices(user, m.Type) },
            { "LoadSubmissionTiers", (user, m) => Numbers(m.Type, Store["shop"]["submissionTiers"].AsArray().SelectMany(row => row.AsArray().Select(n => (uint)n))) },
            { "LoadSubmissionLimits", (user, m) => Message.Create(m.Type, (uint)Submissions(user).Count, (uint)Store["shop"]["submissionLimit"]) },
            { "LoadUploadSizePrices", (user, m) => Numbers(m.Type, Store["shop"]["sizePrices"].AsArray().SelectMany(row => row.AsArray().Select(n => (uint)n))) },
            { "LoadUploadStatus", (user, m) => Message.Create(m.Type, UploadStatus(user)) },
            { "LoadGameModeLimits", (user, m) => Message.Create(m.Type, (float)Store["gameModes"][m.GetString(0)]["minRanking"], (uint?)Store["gameModes"][m.GetString(0)]["megabotMinCpu"] ?? 0u) },
            { "LoadCubeDepot", (user, m) => Numbers(m.Type, Store["shop"]["depot"].AsObject().SelectMany(price => new[] { uint.Parse(price.Key), (uint)price.Value[0], (uint)price.Value[1] })) },
            { "UploadRobot", (user, m) => Message.Create(m.Type, UploadRobot(user, m)) },
        };

        static readonly Dictionary<(string, byte), Func<string, OperationRequest, OperationResponse>> _operations = new Dictionary<(string, byte), Func<string, OperationRequest, OperationResponse>>
        {
            { ("services", 30), (user, op) => new OperationResponse { OperationCode = op.OperationCode } },
            { ("battle", 253), (user, op) => GameEvent(user, op) },
            { ("battle", 255), (user, op) => JoinBattle(user, op) },
            { ("battle", 254), (user, op) => LeaveBattle(user, op) },
            { ("battle", 230), (user, op) => SignedIn(user, op) },
            { ("services", 230), (user, op) => SignedIn(user, op) },
            { ("chat", 230), (user, op) => SignedIn(user, op) },
            { ("chat", 1), (user, op) => JoinChannel(user, op) },
            { ("chat", 2), (user, op) => ChannelMessage(user, op) },
            { ("chat", 3), (user, op) => PrivateMessage(user, op) },
            { ("chat", 4), (user, op) => LeaveChannel(user, op) },
            { ("chat", 5), (user, op) => OnlineUsers(user, op) },
            { ("social", 230), (user, op) => SignedIn(user, op) },
            { ("social", 5), (user, op) => Unfriend(user, (string)op.Parameters[1], op) },
            { ("social", 9), (user, op) => FriendChatFailed(user, op) },
            { ("social", 10), (user, op) => Reply(op, 18, Names(Ignores(user))) },
            { ("social", 11), (user, op) => Ignore(user, op, true) },
            { ("social", 12), (user, op) => Ignore(user, op, false) },
            { ("social", 13), (user, op) => Reply(op, 1, Names(Player(user)["friends"].AsArray())) },
            { ("social", 14), (user, op) => PlatoonData(user, op) },
            { ("social", 17), (user, op) => PlatoonMemberStatus(user, op) },
            { ("services", 7), (user, op) => TierData(op) },
            { ("services", 32), (user, op) => SaveMachineColor(user, op) },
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
            _rooms.Clear();
            // The lobby's connections end with it.
            foreach (Connection connection in _lobby.Values)
            {
                connection.Disconnect();
            }
            _lobby.Clear();
            _queue.Clear();
            // So do the Photon clients' connections.
            foreach (PhotonPeer peer in _peers.ToArray())
            {
                peer.Disconnect();
            }
            _codeListeners.Clear();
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
            _codeListeners.Add((service, code, listener));
        }

        // Sends an event to the players connected to the service and, on the next frame, to its listeners of the code.
        public static void Send(string service, EventData eventData)
        {
            foreach ((string, string, Action<EventData>) connected in _listeners.ToArray())
            {
                if (connected.Item1 == service)
                {
                    connected.Item3(eventData);
                }
            }
            foreach ((string, byte, Action<EventData>) listener in _codeListeners.ToArray())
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
            response = SignedIn(username);
            return SignInResult.Ok;
        }

        // The sign-in service's Steam sign-in: the account linked to the Steam id, or null when none is.
        public static Dictionary<string, object> SignInWithSteam(ulong steamId)
        {
            JsonNode username = Store["steamLinks"][steamId.ToString()];
            return username == null ? null : SignedIn((string)username);
        }

        // A signed-in account's answer, with a PlayerIO token for it.
        static Dictionary<string, object> SignedIn(string username)
        {
            string token = Guid.NewGuid().ToString("N");
            _tokens[token] = (string)Store["signIn"][username]["userId"];
            return new Dictionary<string, object>
            {
                { "Username", username },
                { "UserTags", new List<object>() },
                { "PlayerIOConnect", new Dictionary<string, object> { { "type", "token" }, { "token", token } } },
            };
        }

        // Moves a classic PlayerIO account to the sign-in service, under the account's name.
        public static void Migrate(string userId, string passwordHash)
        {
            string username = Store["playerIO"].AsObject().First(account => (string)account.Value["userId"] == userId).Key;
            Store["signIn"][username] = new JsonObject { ["hash"] = passwordHash, ["userId"] = userId };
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
            if (roomType == LobbyRoom)
            {
                foreach (Message reply in LobbyMessage(userId, message))
                {
                    yield return reply;
                }
            }
            else if (_messages.TryGetValue(message.Type, out handler))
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
        // number of that slot and the spawn point of that slot (parameters 254, 2, 3 and 4, its name).
        static OperationResponse JoinBattle(string userId, OperationRequest request)
        {
            OperationResponse response = Seat(userId, request);
            // battle.wonAfter seconds after the join the match is over, won; else battle.lostAfter seconds after it, lost (never when both are null).
            float? wonAfter = (float?)Store["battle"]["wonAfter"];
            float? endsAfter = wonAfter ?? (float?)Store["battle"]["lostAfter"];
            if (endsAfter != null)
            {
                At(UnityEngine.Time.time + endsAfter.Value, () => { if (_room.Contains(userId)) Send("battle", new EventData { Code = 40, Parameters = { { 1, wonAfter != null } } }); });
            }
            return response;
        }

        // A player's actor number in the match: twice its slot, as the client's PlayerDamageCommand numbers actors.
        static int ActorNumber(int slot)
        {
            return slot * 2;
        }

        // Seats a player in the room; the players already in it are told (event 43, with the answer's
        // 254, 2, 3 and 4 as parameters 1, 2, 3 and 4).
        static OperationResponse Seat(string userId, OperationRequest request)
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
            response[254] = ActorNumber(slot);
            response[2] = slot;
            response[3] = new[] { (float)point[0], (float)point[1], (float)point[2] };
            response[4] = userId;
            if (slot > 0)
            {
                Send("battle", new EventData { Code = 43, Parameters = { { 1, response[254] }, { 2, slot }, { 3, response[3] }, { 4, userId } } });
            }
            return response;
        }

        // A player quits the battle (parameter 1: before its end) and leaves the room; the loss is counted.
        static OperationResponse LeaveBattle(string userId, OperationRequest request)
        {
            _room.Remove(userId);
            JsonNode player = Player(userId);
            player["losses"] = (int?)player["losses"] + 1 ?? 1;
            UnityEngine.Debug.Log("Game server: " + userId + " quit the battle" + ((bool)request.Parameters[1] ? " early" : "") + ", losses " + player["losses"]);
            return new OperationResponse { OperationCode = request.OperationCode };
        }

        // The spotting of the local player: its spot cooldown and how long the spotted marker shows.
        public static void Spot(float cooldown, float markerTime)
        {
            Send("battle", new EventData { Code = 41, Parameters = { { 1, cooldown }, { 2, markerTime } } });
        }

        // The local player's state in the match: its primary and secondary state (e.g. Dead and Spectator).
        public static void PlayerState(string primary, string secondary)
        {
            Send("battle", new EventData { Code = 42, Parameters = { { 1, primary }, { 2, secondary } } });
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

        // The bays: the current one and a new bay's price, then each robot's id, name, cube count, rating, mega seat and cube types.
        static Message GarageData(string userId, string type)
        {
            JsonNode player = Player(userId);
            Message reply = Message.Create(type, (uint)player["currentGarage"], (uint)Store["garageSlotCost"]);
            foreach (JsonNode garage in player["garages"].AsArray())
            {
                reply.Add((uint)garage["machineId"], (string)garage["name"], (uint)garage["cubes"].AsArray().Count, (float)garage["rating"], (bool?)garage["mega"] ?? false, CubeTypes(garage["cubes"]));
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

        // A client connected to a service: the events the service raises for the player are handed to it at once (its peer keeps them for the next frame), until it leaves.
        // A connection signed in again still gets each event once, for the player it signed in as last.
        public static void Listen(string service, string userId, Action<EventData> onEvent)
        {
            _listeners.RemoveAll(connected => connected.Item3 == onEvent);
            _listeners.Add((service, userId, onEvent));
        }

        // A Photon client connects to a service; its connection ends with the server's reset.
        public static void Connect(PhotonPeer peer)
        {
            _peers.Add(peer);
        }

        public static void Disconnect(PhotonPeer peer, Action<EventData> onEvent)
        {
            _peers.Remove(peer);
            _listeners.RemoveAll(connected => connected.Item3 == onEvent);
        }

        static bool Online(string service, string userId)
        {
            return _listeners.Exists(connected => connected.Item1 == service && connected.Item2 == userId);
        }

        // An event for one player, handed to each of its connections; registered custom types cross as on the wire.
        static void Raise(string service, string userId, byte code, Dictionary<byte, object> parameters)
        {
            var eventData = new EventData { Code = code };
            foreach (KeyValuePair<byte, object> parameter in parameters)
            {
                eventData.Parameters[parameter.Key] = PhotonPeer.Transfer(parameter.Value);
            }
            foreach ((string, string, Action<EventData>) connected in _listeners.ToArray())
            {
                if (connected.Item1 == service && connected.Item2 == userId)
                {
                    connected.Item3(eventData);
                }
            }
        }

        static OperationResponse Reply(OperationRequest op, params object[] keysAndValues)
        {
            var response = new OperationResponse { OperationCode = op.OperationCode };
            for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
            {
                response.Parameters[Convert.ToByte(keysAndValues[i])] = keysAndValues[i + 1];
            }
            return response;
        }

        static OperationResponse Refuse(OperationRequest op, string reason)
        {
            return new OperationResponse { OperationCode = op.OperationCode, ReturnCode = 1, DebugMessage = reason };
        }

        static OperationResponse SignedIn(string userId, OperationRequest op)
        {
            return Store["players"][userId] == null ? Refuse(op, "No player " + userId) : Reply(op);
        }

        static Message ChatSettings(string userId, string type)
        {
            Message reply = Message.Create(type);
            foreach (KeyValuePair<string, JsonNode> setting in Player(userId)["chat"].AsObject())
            {
                reply.Add(setting.Key, (string)setting.Value);
            }
            return reply;
        }

        // A chat room: a lobby (kind 0) by its lobby name, another channel by its kind and name.
        static string Room(OperationRequest op)
        {
            int kind = Convert.ToInt32(op.Parameters[1]);
            return kind == 0 && op.Parameters.ContainsKey(4) ? "0/" + op.Parameters[4] : kind + "/" + op.Parameters[3];
        }

        // The lobby a player is in, if any.
        static string Lobby(string userId)
        {
            foreach (KeyValuePair<string, List<string>> room in _rooms)
            {
                if (room.Key.StartsWith("0/") && room.Value.Contains(userId))
                {
                    return room.Key;
                }
            }
            return null;
        }

        // Joins a channel; a lobby replaces the player's lobby. Key 13, when sent, limits the members.
        static OperationResponse JoinChannel(string userId, OperationRequest op)
        {
            string room = Room(op);
            List<string> members;
            if (!_rooms.TryGetValue(room, out members))
            {
                _rooms[room] = members = new List<string>();
            }
            if (members.Contains(userId))
            {
                return Reply(op);
            }
            if (op.Parameters.ContainsKey(13) && members.Count >= (int)op.Parameters[13])
            {
                return Refuse(op, "The channel is full");
            }
            if (room.StartsWith("0/") && Lobby(userId) != null)
            {
                _rooms[Lobby(userId)].Remove(userId);
            }
            members.Add(userId);
            return Reply(op);
        }

        // Leaves a channel; a lobby by its kind alone.
        static OperationResponse LeaveChannel(string userId, OperationRequest op)
        {
            string room = Convert.ToInt32(op.Parameters[1]) == 0 ? Lobby(userId) : Room(op);
            if (room == null || !_rooms.ContainsKey(room) || !_rooms[room].Remove(userId))
            {
                return Refuse(op, userId + " is not in that channel");
            }
            return Reply(op);
        }

        // A message on a channel goes to its other members, with what the chat shows of its author; a platoon's channel (kind 3)
        // has the platoon's members in the store, the sender's own platoon only.
        static OperationResponse ChannelMessage(string userId, OperationRequest op)
        {
            int kind = Convert.ToInt32(op.Parameters[1]);
            string room = kind == 0 ? Lobby(userId) : Room(op);
            JsonNode platoon = kind == 3 && (string)Player(userId)["platoon"] == (string)op.Parameters[3] ? Platoon(userId) : null;
            List<string> members = kind == 3 ? platoon?["members"].AsObject().Select(member => member.Key).ToList() : room != null && _rooms.ContainsKey(room) ? _rooms[room] : null;
            if (members == null || !members.Contains(userId))
            {
                return Refuse(op, "Not in the channel " + op.Parameters[3]);
            }
            JsonNode player = Player(userId);
            var parameters = new Dictionary<byte, object>
            {
                { 5, userId }, { 2, op.Parameters[2] }, { 7, (int)player["level"] }, { 20, (int)player["league"] }, { 21, (int)player["stars"] },
                { 6, false }, { 15, (string)player["chat"]["moderator"] == "true" }, { 16, (string)player["chat"]["developer"] == "true" },
                { 1, kind }, { 14, false }, { 19, kind == 3 }, { 3, op.Parameters[3] },
            };
            foreach (string member in members.ToArray())
            {
                if (member != userId)
                {
                    Raise("chat", member, 0, parameters);
                }
            }
            return Reply(op);
        }

        // A whisper reaches only its target, if connected; one the target ignores is dropped.
        static OperationResponse PrivateMessage(string userId, OperationRequest op)
        {
            string target = (string)op.Parameters[8];
            if (!Online("chat", target))
            {
                return Refuse(op, target + " is not online");
            }
            if (Array.IndexOf(Names(Ignores(target)), userId) < 0)
            {
                Raise("chat", target, 1, new Dictionary<byte, object> { { 5, userId }, { 2, op.Parameters[2] }, { 7, (int)Player(userId)["level"] }, { 6, false } });
            }
            return Reply(op);
        }

        // The players in the caller's lobby, or whether one named player is connected.
        static OperationResponse OnlineUsers(string userId, OperationRequest op)
        {
            if (op.Parameters.ContainsKey(3))
            {
                return Reply(op, 3, op.Parameters[3], 9, Online("chat", (string)op.Parameters[3]));
            }
            string lobby = Lobby(userId);
            return Reply(op, 9, lobby == null ? new string[0] : _rooms[lobby].ToArray());
        }

        static JsonArray Ignores(string userId)
        {
            JsonNode player = Player(userId);
            if (player["ignores"] == null)
            {
                player["ignores"] = new JsonArray();
            }
            return player["ignores"].AsArray();
        }

        static string[] Names(JsonArray names)
        {
            var list = new List<string>();
            foreach (JsonNode name in names)
            {
                list.Add((string)name);
            }
            return list.ToArray();
        }

        // Ignores or un-ignores a player: key 17 says whether it was done, key 2 why not.
        static OperationResponse Ignore(string userId, OperationRequest op, bool ignore)
        {
            string name = (string)op.Parameters[8];
            JsonArray ignores = Ignores(userId);
            int at = Array.IndexOf(Names(ignores), name);
            if (ignore && Store["players"][name] == null)
            {
                return Reply(op, 17, false, 2, "There is no player named " + name);
            }
            if (ignore == at >= 0)
            {
                return Reply(op, 17, false, 2, name + (ignore ? " is ignored already" : " is not ignored"));
            }
            if (ignore)
            {
                ignores.Add(name);
            }
            else
            {
                ignores.RemoveAt(at);
            }
            return Reply(op, 17, true);
        }

        // Two players stop being friends; the other one hears of it.
        static OperationResponse Unfriend(string userId, string friend, OperationRequest op)
        {
            JsonArray friends = Player(userId)["friends"].AsArray();
            int at = Array.IndexOf(Names(friends), friend);
            if (at < 0)
            {
                return Refuse(op, friend + " is not a friend of " + userId);
            }
            friends.RemoveAt(at);
            JsonArray theirs = Player(friend)["friends"].AsArray();
            theirs.RemoveAt(Array.IndexOf(Names(theirs), userId));
            Raise("social", friend, (byte)SocialServiceLayer.Photon.SocialEventCode.FriendRemoved, new Dictionary<byte, object> { { 1, userId } });
            return Reply(op);
        }

        static OperationResponse FriendChatFailed(string userId, OperationRequest op)
        {
            UnityEngine.Debug.Log("Social server: the friend chat of " + userId + " with " + op.Parameters[8] + " failed (" + op.Parameters[17] + ")");
            return Reply(op);
        }

        static OperationResponse PlatoonMemberStatus(string userId, OperationRequest op)
        {
            JsonNode platoon = Platoon(userId);
            if (platoon == null)
            {
                return Refuse(op, userId + " is in no platoon");
            }
            platoon["members"][userId] = (string)op.Parameters[3];
            return Reply(op);
        }

        // The player's platoon: its id, leader and each member's status; nothing for a player in no platoon.
        static OperationResponse PlatoonData(string userId, OperationRequest op)
        {
            JsonNode platoon = Platoon(userId);
            if (platoon == null)
            {
                return Reply(op);
            }
            return Reply(op, 1, (string)Player(userId)["platoon"], 17, (string)platoon["leader"],
                2, platoon["members"].AsObject().ToDictionary(member => member.Key, member => (string)member.Value));
        }

        static JsonNode Platoon(string userId)
        {
            string id = (string)Player(userId)["platoon"];
            return id == null ? null : Store["platoons"][id];
        }

        // Another player's part, from the host script or a test: "say TEXT" in the lobby of a connected player,
        // "match TEXT" in the match's channel, "platoon TEXT" in its platoon's channel, "join" and "leave" (the match's room), "fire X Y Z" (its weapon in that cell), "whisper NAME TEXT", "unfriend NAME", "lead" (takes the lead of the platoon). What reaches the other
        // player's chat is logged.
        public static void Act(string userId, string action)
        {
            string[] words = action.Split(new[] { ' ' }, 3);
            if (Store["players"][userId] == null)
            {
                UnityEngine.Debug.Log(userId + " could not " + words[0] + ": no player " + userId);
                return;
            }
            if (!Online("chat", userId))
            {
                Listen("chat", userId, e => Later(() => UnityEngine.Debug.Log(userId + " got " + (e.Code == 1 ? "a whisper" : "a message") + " from " + e.Parameters[5] + ": " + e.Parameters[2])));
            }
            OperationResponse response = null;
            switch (words[0])
            {
                case "say":
                    if (Lobby(userId) == null)
                    {
                        foreach (string room in new List<string>(_rooms.Keys))
                        {
                            if (room.StartsWith("0/"))
                            {
                                _rooms[room].Add(userId);
                                break;
                            }
                        }
                    }
                    response = ChannelMessage(userId, new OperationRequest { OperationCode = 2, Parameters = new Dictionary<byte, object> { { 1, 0 }, { 3, "Mothership" }, { 2, action.Substring(4) } } });
                    break;
                case "match":
                    // The match's channel (kind 1) a battle's chat has joined.
                    string match = new List<string>(_rooms.Keys).Find(room => room.StartsWith("1/")) ?? "1/";
                    if (_rooms.ContainsKey(match) && !_rooms[match].Contains(userId))
                    {
                        _rooms[match].Add(userId);
                    }
                    response = ChannelMessage(userId, new OperationRequest { OperationCode = 2, Parameters = new Dictionary<byte, object> { { 1, 1 }, { 3, match.Substring(2) }, { 2, action.Substring(6) } } });
                    break;
                case "platoon":
                    // The channel of the player's platoon (kind 3), named by its id.
                    response = ChannelMessage(userId, new OperationRequest { OperationCode = 2, Parameters = new Dictionary<byte, object> { { 1, 3 }, { 3, (string)Player(userId)["platoon"] }, { 2, action.Substring(8) } } });
                    break;
                case "whisper":
                    response = PrivateMessage(userId, new OperationRequest { OperationCode = 3, Parameters = new Dictionary<byte, object> { { 0, userId }, { 8, words[1] }, { 2, words[2] } } });
                    break;
                case "unfriend":
                    response = Unfriend(userId, words[1], new OperationRequest { OperationCode = 5 });
                    break;
                case "join":
                    // Another player joins the match's room; "leave" leaves it, and the match is told (event 44: its actor number).
                    Seat(userId, new OperationRequest { OperationCode = 255, Parameters = new Dictionary<byte, object> { { 1, "match's" } } });
                    break;
                case "fire":
                    // The match is told of its shot (event 20: a shot, its slot, the weapon's cell and its robot's centre, its spawn point).
                    int seat = _room.IndexOf(userId);
                    string[] cell = action.Split(' ');
                    JsonArray centre = Store["battle"]["spawnPoints"].AsArray()[seat % Store["battle"]["spawnPoints"].AsArray().Count].AsArray();
                    Send("battle", new EventData { Code = 20, Parameters = { { 0, 0 }, { 1, seat }, { 2, new[] { byte.Parse(cell[1]), byte.Parse(cell[2]), byte.Parse(cell[3]) } },
                        { 3, new[] { (float)centre[0], (float)centre[1], (float)centre[2] } }, { 4, false }, { 5, true } } });
                    break;
                case "leave":
                    int actor = ActorNumber(_room.IndexOf(userId));
                    _room.Remove(userId);
                    UnityEngine.Debug.Log("Game server: " + userId + " left the match");
                    Send("battle", new EventData { Code = 44, Parameters = { { 1, actor } } });
                    break;
                case "lead":
                    JsonNode platoon = Platoon(userId);
                    if (platoon == null)
                    {
                        response = Refuse(new OperationRequest(), userId + " is in no platoon");
                        break;
                    }
                    platoon["leader"] = userId;
                    foreach (KeyValuePair<string, JsonNode> member in platoon["members"].AsObject())
                    {
                        if (member.Key != userId)
                        {
                            Raise("social", member.Key, (byte)SocialServiceLayer.Photon.SocialEventCode.PlatoonLeaderChanged, new Dictionary<byte, object> { { 17, userId } });
                        }
                    }
                    break;
            }
            if (response != null && response.ReturnCode != 0)
            {
                UnityEngine.Debug.Log(userId + " could not " + words[0] + ": " + response.DebugMessage);
            }
        }
    

        // The lobby: a plain stand-in of the matchmaking server, not a matchmaker. A player joins its room with the
        // anti-cheat token of this launch; on its first message the lobby says it is ready for a registration (with
        // its id and version). A registration for a mode the player's level reaches is answered with the server time
        // and the queue info and, lobby.matchAfter seconds later (never when null), a match of this player and the
        // store's placeholder opponents. AFK blocks and dropped connections come only from LobbyAct (the host script's
        // lobby line, or a test).
        const string LobbyRoom = "lobby";
        static readonly Dictionary<string, Connection> _lobby = new Dictionary<string, Connection>();
        static readonly Dictionary<string, uint> _queue = new Dictionary<string, uint>();

        public static string JoinRoom(string userId, string roomType, Dictionary<string, string> joinData, Connection connection)
        {
            string token;
            if (roomType != LobbyRoom)
            {
                return null;
            }
            if (joinData == null || !joinData.TryGetValue(StringDecoder.GetString(28840324), out token) || EasyAntiCheat.Client.Runtime.UserToken == null
                || token != Convert.ToBase64String(EasyAntiCheat.Client.Runtime.UserToken))
            {
                return "The lobby refuses the login: no valid anti-cheat token";
            }
            _queue.Remove(userId);
            _lobby[userId] = connection;
            return null;
        }

        static IEnumerable<Message> LobbyMessage(string userId, Message m)
        {
            JsonNode lobby = Store["lobby"];
            if (m.Type == StringDecoder.GetString(28840399))
            {
                yield return Message.Create(StringDecoder.GetString(28840896), (string)lobby["serverId"], (int)lobby["version"]);
            }
            else if (m.Type == StringDecoder.GetString(28839543))
            {
                var mode = (GameModeType)m.GetUInt(0);
                if ((int?)lobby["minLevels"][mode.ToString()] > (int)Player(userId)["level"])
                {
                    yield return Message.Create(StringDecoder.GetString(28839995), (uint)PlayerAddResult.PlayerLevelTooLow);
                    yield break;
                }
                _queue[userId] = (uint)mode;
                float? after = (float?)lobby["matchAfter"];
                UnityEngine.Debug.Log("Lobby: " + userId + " queued for " + mode);
                yield return Message.Create(StringDecoder.GetString(28840881));
                yield return Message.Create(StringDecoder.GetString(28840856), DateTime.UtcNow.ToString("o"));
                yield return Message.Create(StringDecoder.GetString(28839938), new List<uint>(_queue.Values).FindAll(q => q == (uint)mode).Count,
                    1 + lobby["opponents"].AsArray().Count, (int)Math.Ceiling(after ?? 0f));
                if (after != null)
                {
                    float due = UnityEngine.Time.time + after.Value;
                    At(due, () => Match(userId));
                }
            }
            else if (m.Type == StringDecoder.GetString(28839898) || m.Type == StringDecoder.GetString(28839644))
            {
                _queue.Remove(userId);
                UnityEngine.Debug.Log("Lobby: " + userId + " left");
                yield return Message.Create(StringDecoder.GetString(28839962));
            }
            else
            {
                yield return Message.Create(StringDecoder.GetString(28887009), "Unknown message " + m.Type);
            }
        }

        // Runs an answer on the first frame at or after a time of the frame clock.
        static void At(float time, Action answer)
        {
            Later(() =>
            {
                if (UnityEngine.Time.time >= time)
                {
                    answer();
                }
                else
                {
                    At(time, answer);
                }
            });
        }

        // The match of a queued player: the game server, the slots, the bundles (name and version), the match flag,
        // the mode, the mask of the slots taken, the players' names as payload, no extra payload, the match id and
        // the store's match properties.
        static void Match(string userId)
        {
            uint mode;
            if (!_queue.TryGetValue(userId, out mode))
            {
                return;
            }
            _queue.Remove(userId);
            JsonNode lobby = Store["lobby"];
            var players = new List<string> { userId };
            players.AddRange(Names(lobby["opponents"].AsArray()));
            var bundles = Store["bundles"].AsObject();
            Message match = Message.Create(StringDecoder.GetString(28840042), (string)lobby["address"], (string)lobby["serverName"], players.Count, bundles.Count);
            foreach (KeyValuePair<string, JsonNode> bundle in bundles)
            {
                var stream = new MemoryStream();
                using (var writer = new BinaryWriter(stream))
                {
                    writer.Write(bundle.Key);
                    writer.Write((int)bundle.Value["version"]);
                }
                match.Add(stream.ToArray());
            }
            var properties = lobby["properties"].AsObject();
            match.Add(false, mode, (1u << players.Count) - 1, System.Text.Encoding.UTF8.GetBytes(string.Join(",", players)), new byte[0], userId + "-match", properties.Count);
            foreach (KeyValuePair<string, JsonNode> property in properties)
            {
                match.Add(property.Key, (string)property.Value);
            }
            UnityEngine.Debug.Log("Lobby: match found for " + string.Join(", ", players));
            _lobby[userId].Receive(match);
        }

        // A bundle's data, if the store has that version of it.
        static Message Bundle(string type, string name, uint version)
        {
            JsonNode bundle = Store["bundles"][name];
            if (bundle == null || (uint)bundle["version"] != version)
            {
                return Message.Create(StringDecoder.GetString(28887009), "No bundle " + name + " version " + version);
            }
            return Message.Create(type, System.Text.Encoding.UTF8.GetBytes((string)bundle["data"]));
        }

        // The lobby's part from the host script or a test, for each player connected to it: "match" (a queued
        // player's match is found), "block SECONDS" (the player was away: out of the queue and blocked, then warned
        // and free to register again), "drop" (the lobby closes the connection).
        public static void LobbyAct(string action)
        {
            string[] words = action.Split(' ');
            foreach (KeyValuePair<string, Connection> player in new List<KeyValuePair<string, Connection>>(_lobby))
            {
                switch (words[0])
                {
                    case "match":
                        Match(player.Key);
                        break;
                    case "block":
                        _queue.Remove(player.Key);
                        player.Value.Receive(Message.Create(StringDecoder.GetString(28840947), long.Parse(words[1])));
                        At(UnityEngine.Time.time + long.Parse(words[1]), () => player.Value.Receive(Message.Create(StringDecoder.GetString(28840925), false)));
                        break;
                    case "drop":
                        _queue.Remove(player.Key);
                        _lobby.Remove(player.Key);
                        player.Value.Drop("The lobby closed the connection");
                        break;
                }
            }
        }

        // The community robot shop (store shop): its robots, each with its earnings not yet collected [buys, rents, buy profit, rent profit],
        // the reports, the abuse notices, the submission tiers and prices.
        static JsonArray ShopRobots
        {
            get { return Store["shop"]["items"].AsArray(); }
        }

        static Message Fail(string reason)
        {
            return Message.Create(StringDecoder.GetString(28887009), reason);
        }

        static JsonNode ShopRobot(uint id)
        {
            return ShopRobots.FirstOrDefault(item => (uint)item["id"] == id);
        }

        static bool Featured(JsonNode item)
        {
            return ((bool?)item["featured"] ?? false) && !((bool?)item["featureHidden"] ?? false);
        }

        // Each tier's rating limit (its first column), by tier number.
        static SortedDictionary<uint, uint> TierLimits()
        {
            var limits = new SortedDictionary<uint, uint>();
            foreach (KeyValuePair<string, JsonNode> tier in Store["tiers"].AsObject())
            {
                limits[uint.Parse(tier.Key)] = (uint)tier.Value["0"];
            }
            return limits;
        }

        static Message Numbers(string type, IEnumerable<uint> numbers)
        {
            Message reply = Message.Create(type);
            foreach (uint number in numbers)
            {
                reply.Add(number);
            }
            return reply;
        }

        // A page of the robots the filter lets through, featured first, then newest, cheapest, most CPU or best combat rating first. The filter:
        // page, page size, classes (by commas, none for all), rating range (-1 for any), sort, then the selections of rarity, movement and
        // weapon (0 for all, else the value plus one), search field (name, creator, description), search mode (contains, starts with, is), text.
        // A selection outside its list (uint.MaxValue for a popup's text that is none of its items) fails.
        static Message ShopItems(Message m)
        {
            if (m.GetUInt(5) > 3 || m.GetUInt(9) > 2 || m.GetUInt(10) > 2 || new uint[] { 6, 7, 8 }.Any(i => m.GetUInt(i) == uint.MaxValue))
            {
                return Fail("No such filter value");
            }
            string[] classes = m.GetString(2).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            int min = m.GetInt(3), max = m.GetInt(4);
            string text = m.GetString(11).ToLowerInvariant();
            string key = new[] { "added", "rpCost", "cpu", "combat" }[m.GetUInt(5)];
            Func<uint, JsonNode, bool> selected = (selection, value) => selection == 0 || selection - 1 == (uint)value;
            List<JsonNode> found = ShopRobots.Where(item =>
            {
                string searched = ((string)item[new[] { "name", "creator", "description" }[m.GetUInt(9)]]).ToLowerInvariant();
                return (classes.Length == 0 || classes.Contains(item["class"].ToString())) && (min < 0 || (uint)item["rating"] >= min && (uint)item["rating"] <= max)
                    && selected(m.GetUInt(6), item["rarity"]) && selected(m.GetUInt(7), item["movement"]) && selected(m.GetUInt(8), item["weapon"])
                    && (text.Length == 0 || (m.GetUInt(10) == 0 ? searched.Contains(text) : m.GetUInt(10) == 1 ? searched.StartsWith(text) : searched == text));
            }).OrderBy(item => Featured(item) ? 0 : 1).ThenBy(item => (key == "rpCost" ? 1 : -1) * (double)item[key]).ThenBy(item => (uint)item["id"]).ToList();
            Message reply = Message.Create(m.Type);
            foreach (JsonNode item in found.Skip((int)((m.GetUInt(0) - 1) * m.GetUInt(1))).Take((int)m.GetUInt(1)))
            {
                reply.Add((uint)item["id"], (string)item["name"], (string)item["description"], (string)item["creator"], (uint)item["rpCost"], (uint)item["gcCost"],
                    (uint)item["gcFullCost"], (uint)item["discount"], SaleEnd(item).Ticks, (float)item["style"], (float)item["combat"], (uint)item["level"],
                    (uint)item["cpu"], (uint)item["rating"], (uint)item["cubes"].AsArray().Count);
            }
            return reply;
        }

        static DateTime SaleEnd(JsonNode item)
        {
            return item["saleEnd"] == null ? DateTime.MinValue : DateTime.Parse((string)item["saleEnd"], null, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal);
        }

        // A price lowered by the robot's discount while its sale runs.
        static uint Discounted(JsonNode item, uint cost)
        {
            return SaleEnd(item) > DateTime.UtcNow ? (uint)(cost * (100UL - (uint)item["discount"]) / 100UL) : cost;
        }

        // A shop robot's model, then its colours.
        static Message ShopRobot(string type, uint id)
        {
            JsonNode item = ShopRobot(id);
            return item == null ? Fail("No shop robot " + id) : Message.Create(type, MachineModel(item["cubes"]), item["cubes"].AsArray().Select(cube => (byte)cube[5]).ToArray());
        }

        // Bought with RP (at most the price of the tenth tier, or the last; only a robot without its own GC price, from its level on) or with
        // GC; the robot goes into a new bay, if the bay limit leaves one.
        static Message BuyShopRobot(string userId, Message m)
        {
            JsonNode item = ShopRobot(m.GetUInt(0));
            JsonNode player = Player(userId);
            bool withGC = m.GetBoolean(1);
            List<uint> limits = TierLimits().Values.ToList();
            if (item == null)
            {
                return Fail("No shop robot " + m.GetUInt(0));
            }
            if (player["garages"].AsArray().Count >= (int)player["garageSlotLimit"])
            {
                return Fail("No free bay for " + item["name"]);
            }
            if (!withGC && ((uint)item["gcCost"] != 0 || (uint)item["level"] > (uint)player["level"]))
            {
                return Fail(item["name"] + " is not for sale for RP");
            }
            uint cost = Discounted(item, withGC ? ((uint)item["gcCost"] != 0 ? (uint)item["gcCost"] : (uint)item["gcFullCost"]) : Math.Min((uint)item["rpCost"], limits[Math.Min(9, limits.Count - 1)]));
            string purse = withGC ? "hardWallet" : "wallet";
            if ((uint)player[purse] < cost)
            {
                return Fail("Not enough " + (withGC ? "GC" : "RP") + " for " + item["name"] + ": " + cost + " needed");
            }
            player[purse] = Number((uint)player[purse] - cost);
            uint tier = TierLimits().FirstOrDefault(limit => (uint)item["rating"] < limit.Value).Key;
            player["garages"].AsArray().Add(new JsonObject
            {
                ["machineId"] = Number(NextMachineId()), ["name"] = (string)item["name"], ["tier"] = Number(tier == 0 ? TierLimits().Keys.Last() : tier),
                ["rating"] = item["rating"].DeepClone(), ["cubes"] = item["cubes"].DeepClone()
            });
            return Message.Create(m.Type, true);
        }

        static uint NextMachineId()
        {
            return Store["players"].AsObject().SelectMany(owner => (owner.Value["garages"] ?? new JsonArray()).AsArray()).Max(garage => (uint)garage["machineId"]) + 1;
        }

        static List<JsonNode> Submissions(string userId)
        {
            return ShopRobots.Where(item => (string)item["creator"] == userId).ToList();
        }

        // The earnings of the player's robots (or of one), summed; collecting pays the profits into the wallet.
        static Message Earnings(string userId, string type, JsonNode only, bool collect)
        {
            var sums = new uint[4];
            foreach (JsonNode item in Submissions(userId).Where(item => (only == null || only == item) && item["earnings"] != null))
            {
                for (int i = 0; i < 4; i++)
                {
                    sums[i] += (uint)item["earnings"][i];
                }
                if (collect)
                {
                    item["earnings"] = new JsonArray(Number(0), Number(0), Number(0), Number(0));
                }
            }
            if (collect)
            {
                Player(userId)["wallet"] = Number((uint)Player(userId)["wallet"] + sums[2] + sums[3]);
            }
            return Numbers(type, sums);
        }

        static Message RemoveSubmission(string userId, Message m)
        {
            JsonNode item = ShopRobot(m.GetUInt(0));
            if (item == null || (string)item["creator"] != userId)
            {
                return Fail(userId + " has no shop robot " + m.GetUInt(0));
            }
            Message reply = Earnings(userId, m.Type, item, true);
            ShopRobots.Remove(item);
            return reply;
        }

        static Message Report(string userId, Message m)
        {
            bool known = ShopRobot(m.GetUInt(0)) != null;
            if (known)
            {
                Store["shop"]["reports"].AsArray().Add(new JsonObject { ["id"] = Number(m.GetUInt(0)), ["by"] = userId, ["message"] = m.GetString(1) });
            }
            return Message.Create(m.Type, known);
        }

        // Featuring a robot, hiding its feature and restoring it are for admins (the account's developer mark) only.
        static Message AdminSet(string userId, Message m, string flag, bool value)
        {
            JsonNode item = ShopRobot(m.GetUInt(0));
            if ((string)Player(userId)["chat"]["developer"] != "true")
            {
                return Fail(userId + " is not an admin");
            }
            if (item != null)
            {
                item[flag] = value;
            }
            return Message.Create(m.Type, item != null);
        }

        // The notices not yet sent are sent once.
        static Message AbuseNotices(string userId, string type)
        {
            Message reply = Message.Create(type);
            foreach (JsonNode notice in (Store["shop"]["abuse"][userId] ?? new JsonArray()).AsArray())
            {
                reply.Add((string)notice);
            }
            Store["shop"]["abuse"][userId] = new JsonArray();
            return reply;
        }

        static string UploadStatus(string userId)
        {
            return (string)Player(userId)["uploadStatus"] ?? "Available";
        }

        // A robot's cubes by type, as "type:count" by spaces.
        static string CubeTypes(JsonNode cubes)
        {
            return string.Join(" ", cubes.AsArray().GroupBy(cube => (uint)cube[0]).OrderBy(type => type.Key).Select(type => type.Key + ":" + type.Count()));
        }

        // An upload puts the player's robot in the shop under its new name, if the player may upload, has room left and pays the fee. The robot
        // is appraised as the client does: soft and hard cost from the depot (a cube sold only for GC adds to the premium), the size price added
        // to the hard cost, each cost at least 1; the fee is the tier's share of the soft cost raised by (premium + hard) / hard, and the robot
        // sells at the tier's markup of its soft cost, and of its hard and premium cost.
        static bool UploadRobot(string userId, Message m)
        {
            JsonNode robot = OwnMachine(userId, m.GetUInt(0));
            JsonNode player = Player(userId);
            JsonNode shop = Store["shop"];
            JsonArray cubes = robot == null ? new JsonArray() : robot["cubes"].AsArray();
            JsonNode tier = shop["submissionTiers"].AsArray().FirstOrDefault(entry => cubes.Count <= (int)entry[0]);
            if (robot == null || tier == null || m.GetString(1).Trim().Length == 0 || Submissions(userId).Count >= (int)shop["submissionLimit"] || UploadStatus(userId) != "Available")
            {
                return false;
            }
            uint soft = 0, hard = 0, premium = 0;
            foreach (JsonNode price in cubes.Select(cube => shop["depot"][cube[0].ToString()]).Where(price => price != null))
            {
                premium += (uint)price[0] == uint.MaxValue ? (uint)price[1] : 0;
                soft += (uint)price[0] == uint.MaxValue ? 0 : (uint)price[0];
                hard += (uint)price[0] == uint.MaxValue ? 0 : (uint)price[1];
            }
            int size = Enumerable.Range(1, 3).Max(axis => cubes.Max(cube => (int)cube[axis]) - cubes.Min(cube => (int)cube[axis]));
            hard += (uint?)shop["sizePrices"].AsArray().FirstOrDefault(price => (int)price[0] >= size)?[1] ?? 0;
            soft = Math.Max(soft, 1u);
            hard = Math.Max(hard, 1u);
            uint fee = (uint)(soft * (uint)tier[1] / 100f * (premium == 0 ? 1f : (premium + hard) / (float)hard));
            if ((uint)player["wallet"] < fee)
            {
                return false;
            }
            player["wallet"] = Number((uint)player["wallet"] - fee);
            uint id = ShopRobots.Max(item => (uint)item["id"]) + 1;
            var listing = JsonNode.Parse("{ \"gcCost\": 0, \"discount\": 0, \"style\": 0, \"combat\": 0, \"level\": 1, \"rarity\": 0, \"class\": 0, \"movement\": 0, \"weapon\": 0 }");
            listing["id"] = Number(id);
            listing["added"] = Number(id);
            listing["name"] = m.GetString(1);
            listing["description"] = m.GetString(2);
            listing["creator"] = userId;
            listing["rpCost"] = Number(soft * (uint)tier[2] / 100);
            listing["gcFullCost"] = Number((hard + premium) * (uint)tier[2] / 100);
            listing["cpu"] = Number(cubes.Count);
            listing["rating"] = robot["rating"].DeepClone();
            listing["cubes"] = cubes.DeepClone();
            listing["thumbnail"] = Convert.ToBase64String(m.GetByteArray(3));
            ShopRobots.Add(listing);
            return true;
        }
    }
}
