/*
 * Runs a two-step pick with the game's targeter: first a spawned pawn or item, then a map cell.
 * The first callback keeps the chosen thing for the second callback. The second callback sets the
 * thing's Position, settles a pawn's action state, and shows sparks and a message. A missed thing,
 * an invalid cell and a finished move each call DoDevTeleport again, which restarts at the thing
 * pick.
 */
using System;
using LudeonTK;
using RimWorld;
using UnityEngine;
using Verse;

namespace TeleportCheatMod
{    
    public static class TeleportCheat
    {
        // This loops the entire debug action for continuous teleportation
        [DebugAction("General", "Teleport Anything", actionType = DebugActionType.Action, allowedGameStates = AllowedGameStates.PlayingOnMap)]
        private static void DoDevTeleport()
        {
            // STAGE 1: Pick Thing (pawns and items)
            TargetingParameters selectionParams = new TargetingParameters
            {
                canTargetPawns = true,
                canTargetItems = true,
                canTargetBuildings = false,
                canTargetLocations = false,
                mapObjectTargetsMustBeAutoAttackable = false
            };

            Find.Targeter.BeginTargeting(selectionParams, (LocalTargetInfo targetThing) =>
            {
                Thing thingToMove = targetThing.Thing;

                // An unspawned thing has no map position to change, so it is rejected here before
                // the cell pick begins.
                if (thingToMove == null || !thingToMove.Spawned)
                {
                    DoDevTeleport(); // Loop again
                    return;
                }

                // STAGE 2: Pick Cell (Allow cursor movement via Location target)
                TargetingParameters destinationParams = new TargetingParameters
                {
                    canTargetLocations = true,
                    canTargetPawns = false,
                    canTargetItems = false,
                    canTargetBuildings = false
                };

                Find.Targeter.BeginTargeting(destinationParams, (LocalTargetInfo targetDest) =>
                {
                    IntVec3 destination = targetDest.Cell;

                    // IsValid rejects the invalid-cell marker, and InBounds keeps the cell inside
                    // the thing's map. For example, on a 250 by 250 map, the cell (260, 0, 5)
                    // fails and no move happens.
                    if (thingToMove.Spawned && destination.IsValid && destination.InBounds(thingToMove.Map))
                    {
                        // Move the thing to the chosen cell
                        thingToMove.Position = destination;

                        // Clean up pawn-specific command interruption locks
                        if (thingToMove is Pawn pawn)
                        {
                            pawn.Notify_Teleported(true, true);
                            // The null-conditional skips the stance cancel for pawns that have no
                            // stance tracker.
                            pawn.stances?.CancelBusyStanceSoft();
                        }

                        // Visual feedback & message
                        FleckMaker.ThrowMicroSparks(destination.ToVector3Shifted(), thingToMove.Map);
                        Messages.Message($"Dev Teleported: {thingToMove.LabelShort} to {destination}", MessageTypeDefOf.TaskCompletion, historical: false);
                        
                        // REPEAT: After successful move, start selection loop again instantly
                        DoDevTeleport();
                    }
                    else
                    {
                        // After a bad cell, the loop drops the chosen thing and asks for a new
                        // thing rather than another cell.
                        DoDevTeleport();
                    }
                });
            });
        }
    }
}
