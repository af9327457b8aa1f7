// Stand-in for the game and its assemblies.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using LudeonTK;
using UnityEngine;
using Verse;

public static class Program
{
    static void Main()
    {
        var map = new Map { Size = new IntVec3(250, 1, 250) };
        Thing[] things =
        {
            new Pawn { LabelShort = "Colonist", Map = map, CurJob = "Mine", stances = new Pawn_StanceTracker { busy = true } },
            new Thing { LabelShort = "Steel", Map = map },
            new Thing { LabelShort = "Medicine" }
        };
        foreach (var file in Directory.GetFiles("Assemblies", "*.dll"))
            StartDebugActions(Assembly.LoadFrom(file));
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var cell = line.Split(' ');
            Find.Targeter.Click(cell.Length == 2 && int.TryParse(cell[0], out int x) && int.TryParse(cell[1], out int z)
                ? new LocalTargetInfo(new IntVec3(x, 0, z)) : new LocalTargetInfo(things.FirstOrDefault(t => t.LabelShort == line)));
        }
        foreach (var thing in things)
            Console.WriteLine($"{thing.LabelShort} {thing.Position} {thing.Spawned}");
    }

    public static void StartDebugActions(Assembly mod)
    {
        foreach (var method in mod.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)))
            foreach (var action in method.GetCustomAttributes<DebugActionAttribute>())
            {
                Console.WriteLine($"[{action.category}] {action.label}");
                // Every static method with a DebugAction attribute runs once at load, ignoring its
                // action type and allowed game states, whereas RimWorld lists these in its debug
                // actions menu and runs one only when it is chosen.
                method.Invoke(null, null);
            }
    }
}

namespace LudeonTK
{
    public enum DebugActionType { Action }
    public enum AllowedGameStates { PlayingOnMap }

    public class DebugActionAttribute : Attribute
    {
        public string category, label;
        public DebugActionType actionType; public AllowedGameStates allowedGameStates;
        public DebugActionAttribute(string category, string label) { this.category = category; this.label = label; }
    }
}

namespace UnityEngine { public struct Vector3 { public float x, y, z; } }

namespace RimWorld
{
    public class TargetingParameters { public bool canTargetPawns, canTargetItems, canTargetBuildings, canTargetLocations, mapObjectTargetsMustBeAutoAttackable; }
    public static class MessageTypeDefOf { public static MessageTypeDef TaskCompletion; }
}

namespace Verse
{
    public struct IntVec3
    {
        public static IntVec3 Invalid = new IntVec3(-1000, -1000, -1000);
        public int x, y, z;
        public IntVec3(int x, int y, int z) { this.x = x; this.y = y; this.z = z; }
        public bool IsValid => !Equals(Invalid);
        public Vector3 ToVector3Shifted() => new Vector3 { x = x + 0.5f, y = y, z = z + 0.5f };
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public class Map { public IntVec3 Size; }
    public static class GenGrid { public static bool InBounds(this IntVec3 c, Map map) => c.x >= 0 && c.x < map.Size.x && c.z >= 0 && c.z < map.Size.z; }
    public class MessageTypeDef { }
    public class Thing { public IntVec3 Position; public Map Map; public string LabelShort; public bool Spawned => Map != null; }
    public class Pawn_StanceTracker { public bool busy; public void CancelBusyStanceSoft() => busy = false; }

    public class Pawn : Thing
    {
        public Pawn_StanceTracker stances; public string CurJob;
        public void Notify_Teleported(bool endCurrentJob, bool resetTweenedPos) { if (endCurrentJob) CurJob = null; }
    }

    public class LocalTargetInfo
    {
        public Thing Thing; public IntVec3 Cell;
        public LocalTargetInfo(Thing thing) { Thing = thing; Cell = thing?.Position ?? IntVec3.Invalid; }
        public LocalTargetInfo(IntVec3 cell) { Cell = cell; }
    }

    public static class Find { public static Targeter Targeter = new Targeter(); }
    public class Targeter
    {
        Action<LocalTargetInfo> waiting;
        /// <summary>
        /// The targeting parameters are ignored, so any thing or cell, even null, reaches the
        /// action, unlike RimWorld, whose targeter filters clicks by them.
        /// </summary>
        public void BeginTargeting(RimWorld.TargetingParameters parms, Action<LocalTargetInfo> action) => waiting = action;
        public void Click(LocalTargetInfo target) { var action = waiting; waiting = null; action?.Invoke(target); }
    }

    /// <summary>
    /// Only prints the text, where RimWorld shows it on screen.
    /// </summary>
    public static class Messages { public static void Message(string text, MessageTypeDef def, bool historical) => Console.WriteLine(text); }
    public static class FleckMaker { public static void ThrowMicroSparks(Vector3 at, Map map) => Console.WriteLine($"Sparks at ({at.x}, {at.y}, {at.z})"); }
}
