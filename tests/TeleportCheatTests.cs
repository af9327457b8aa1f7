/*
 * Tests the teleport debug action through the stub harness: Start runs every debug action in the
 * cheat's assembly, and the two Click helpers feed the shared static targeter a thing or a map
 * cell.
 */
using Verse;
using Xunit;

public class TeleportCheatTests
{
    static Map map = new Map { Size = new IntVec3(250, 1, 250) };

    static void Start() => Program.StartDebugActions(typeof(TeleportCheatMod.TeleportCheat).Assembly);

    static void Click(Thing thing) => Find.Targeter.Click(new LocalTargetInfo(thing));
    static void Click(int x, int z) => Find.Targeter.Click(new LocalTargetInfo(new IntVec3(x, 0, z)));

    [Fact]
    public void MovesThingsOneAfterAnother()
    {
        var steel = new Thing { LabelShort = "Steel", Map = map };
        var pawn = new Pawn { Map = map, CurJob = "Mine", stances = new Pawn_StanceTracker { busy = true } };
        var output = new System.IO.StringWriter();
        // The stub's Messages writes to the console, so redirecting it lets the test read the
        // teleport message.
        System.Console.SetOut(output);
        Start();
        Click(steel); Click(7, 9);
        Click(pawn); Click(3, 4);
        Assert.Contains("Dev Teleported: Steel to (7, 0, 9)", output.ToString());
        Assert.Equal(new[] { new IntVec3(7, 0, 9), new IntVec3(3, 0, 4) }, new[] { steel.Position, pawn.Position });
        Assert.Null(pawn.CurJob);
        Assert.False(pawn.stances.busy);
    }

    [Fact]
    public void RejectsBadPicksAndStartsAgainAtTheThing()
    {
        var steel = new Thing { Map = map };
        var medicine = new Thing();
        var pawn = new Pawn { Map = map };
        Start();
        Click(medicine); Click(5, 5);
        // Per the final assertion, an unspawned thing, a null pick, a cell outside the 250 by 250
        // map and a thing that left the map are all refused, and each refusal sends targeting back
        // to picking a thing, so the following cell click moves nothing.
        Click(null); Click(steel); Click(260, 5); Click(5, 5);
        Click(steel); steel.Map = null; Click(5, 5);
        Click(pawn); Click(5, 5);
        Assert.Equal(new[] { default, default, new IntVec3(5, 0, 5) }, new[] { medicine.Position, steel.Position, pawn.Position });
    }
}
