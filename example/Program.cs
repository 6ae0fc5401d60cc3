// Does the engine's part for the game's first scene and no more: one object kept across scenes
// with the services and the game's data, one object that opens the menu; frames run until a scene
// is loaded, whose name is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The object stays inactive while its components are added and filled, so TelritiaTool's Awake,
// which hands _androidKey, the product ids and _achievements to the managers it creates, runs only
// at SetActive(true), once every field is set.
GameObject game = new GameObject("Game");
game.SetActive(false);

TelritiaTool tool = game.AddComponent<TelritiaTool>();
tool._androidKey = "billing-public-key";
tool._androidProductIdentifier = new[] { "tokens_10", "tokens_30", "tokens_100" };
tool._iOSProductIdentifier = new[] { "ios_tokens_10", "ios_tokens_30", "ios_tokens_100" };
// The nine named achievements plus track0 to track11 make 21, each with an id built from its name,
// so "rookie" gets "achievement_rookie".
tool._achievements = new[] { "rookie", "newchallenger", "risingstar", "worldclassskier", "superstar", "champion",
    "skilegend", "gamereviewer", "oneofus" }.Concat(Enumerable.Range(0, 12).Select(i => "track" + i))
    .Select(name => new Achievement { _name = name, _id = "achievement_" + name }).ToList();

RunTimeData data = game.AddComponent<RunTimeData>();
data.TrackNames = new[] { "Val Blanche", "Edelweiss", "Red Gully", "Pine Ridge", "Kangaroo Bowl", "Lakeside",
    "Dragon Peak", "Fjord Run", "Tulip Hill", "White Bear", "Eagle Pass", "Glacier" };
data.TrackNations = new[] { PlayerProfil.eNation.FRANCE, PlayerProfil.eNation.SUISSE, PlayerProfil.eNation.AUTRICHE,
    PlayerProfil.eNation.CANADA, PlayerProfil.eNation.AUSTRALIE, PlayerProfil.eNation.ITALIE, PlayerProfil.eNation.CHINE,
    PlayerProfil.eNation.NORVEGE, PlayerProfil.eNation.PAYSBAS, PlayerProfil.eNation.RUSSIE, PlayerProfil.eNation.US,
    PlayerProfil.eNation.ALLEMAGNE };

SeasonData season = game.AddComponent<SeasonData>();
season._IANames = new[] { "Anders", "Bruno", "Carlo", "Dmitri", "Erik", "Felix", "Gustav", "Hugo", "Ivan", "Jonas",
    "Karl", "Lars", "Marco", "Nils", "Oskar", "Pavel", "Quentin", "Rolf", "Sven" };
// There is one pair per IA name, 19 in all: pair i is (0.4i - 2, 0.4i), so the first is (-2, 0)
// and the last is (5.2, 7.2).
season._IATimeDifference = Enumerable.Range(0, 19).Select(i => new Vector2(i * 0.4f - 2f, i * 0.4f)).ToArray();
season._trackTimes = new[] { 98f, 70f, 88f, 77f, 93f, 95f, 98f, 77f, 68f, 77f, 70f, 74f };
season._proTimeFactor = 0.95f;
season._championTimeFactor = 0.9f;

game.AddComponent<MusicControl>();
game.AddComponent<UIDebug>();
game.SetActive(true);

new GameObject("Start").AddComponent<GoToMainMenu>();

// The level name stays empty until a frame ends with a level asked for. With 0.02 s frames against
// the 0.025 s fixed step, FixedUpdate runs on four frames of every five.
while (Application.loadedLevelName == "")
{
    Host.Frame(0.02f);
}
Console.WriteLine(Application.loadedLevelName);
