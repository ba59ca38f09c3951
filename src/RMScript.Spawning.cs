/*
 * Builds scripted enemy spawns out of map triggers. Each public UtilsWA_ overload fills in
 * defaults or wraps one unit type into a one-entry UnitDataSet list, then picks spawn locations
 * and calls Core_SpawnGroup once per group. Core_SpawnGroup chains per-group triggers named with
 * m_CurrentGroupIndex: a deploy trigger, optionally gated by a delay trigger or a timer; a looping
 * re-deploy trigger; a move or patrol trigger that the deploy activates; and, for transports, a
 * drop-off trigger that the move activates. The helpers add conditions and effects to whichever
 * trigger was last created or switched to, so the order of CreateTrigger and SwitchToTrigger calls
 * decides where each one lands. Every group yields its deploy trigger ID, which the conditional
 * variants pass to a callback so it can add extra conditions.
 */
using System;
using System.Collections.Generic;

// All functions related to spawning / managing groups / generating waves / script-based combat should be consolidated here

// #region Function Index
// UtilsWA_SpawnWave
// UtilsWA_ConditionalSpawnWave
// UtilsWA_SpawnWaveLoop
// UtilsWA_ConditionalSpawnWaveLoop
// UtilsWA_SpawnTransport
// UtilsWA_SpawnTransportLoop
// UtilsWA_SpawnPatrol
// UtilsWA_SpawnPatrolLoop
// UtilsWA_ConditionalSpawnPatrol
// UtilsWA_ConditionalSpawnPatrolLoop
// UtilsWA_ConditionalAttackLoop
// #endregion

public partial class RMScript : RandomMap
{
    #region Internal Variable Definitions
    /// <summary>
    /// Next group number. It appears in every trigger and army name of a group and is bumped once
    /// per Core_SpawnGroup call, so names stay distinct from group 1001 upward.
    /// </summary>
    private int m_CurrentGroupIndex = 1001;
    // Set by the first UtilsAH_InitAttackManagement call, so the management trigger exists once.
    private bool m_AttackManagementInitialized;
    #endregion

    #region Spawn Wave Function Remakes

    /// <summary>
    /// Wraps one unit type into a one-entry UnitData list and spawns nGroupCount groups with no
    /// re-deploy loop (interval 0, no army check), each in a newly created army.
    /// </summary>
    public int UtilsWA_ConditionalSpawnWave(float nDelay, int nPlayer, string strUnitType, int nUnitsPerGroup, int nGroupCount, float nGroupInterval, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> TargetLocList)
    {
        List<UnitDataSet> UnitData = new List<UnitDataSet>();

        UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup));

        return UtilsWA_ConditionalSpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, ConditionalAction, SpawnLocList, TargetLocList, 0f, false, -1);
    }

    public int UtilsWA_ConditionalSpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> TargetLocList)
    {
        return UtilsWA_ConditionalSpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, ConditionalAction, SpawnLocList, TargetLocList, 0f, false, -1);
    }

    /// <summary>
    /// One group, no loop: group count 1, group interval 0, loop interval 0.
    /// </summary>
    public int UtilsWA_SpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, List<string> SpawnLocList, List<string> TargetLocList)
    {
        return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0f, SpawnLocList, TargetLocList, 0f, false);
    }

    public int UtilsWA_ConditionalSpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> TargetLocList)
    {
        return UtilsWA_ConditionalSpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0f, ConditionalAction, SpawnLocList, TargetLocList, 0f, false, -1);
    }

    /// <summary>
    /// Several groups staggered by nGroupInterval, each deployed once.
    /// </summary>
    public int UtilsWA_SpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, List<string> SpawnLocList, List<string> TargetLocList)
    {
        return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, SpawnLocList, TargetLocList, 0f, false);
    }

    /// <summary>
    /// Same one-shot wave, but the group deploys into the given existing army instead of a new one.
    /// </summary>
    public int UtilsWA_SpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, List<string> SpawnLocList, List<string> TargetLocList, int PredefinedArmyID)
    {
        return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0f, SpawnLocList, TargetLocList, 0f, false, PredefinedArmyID);
    }

    public int UtilsWA_SpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, List<string> SpawnLocList, List<string> TargetLocList, int PredefinedArmyID)
    {
        return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, SpawnLocList, TargetLocList, 0f, false, PredefinedArmyID);
    }

    public int UtilsWA_ConditionalSpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> TargetLocList, int PredefinedArmyID)
    {
        return UtilsWA_ConditionalSpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, ConditionalAction, SpawnLocList, TargetLocList, 0f, false, PredefinedArmyID);
    }

    /// <summary>
    /// Looping variants: a positive nWaveLoopInterval makes each group re-deploy, and
    /// bLoopArmyCheck additionally waits for the group's army to die.
    /// </summary>
    public int UtilsWA_SpawnWaveLoop(float nDelay, int nPlayer, string strUnitType, int nUnitsPerGroup, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck)
    {
        List<UnitDataSet> UnitData = new List<UnitDataSet>();

        UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup));

        return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0f, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck);
    }

    /// <summary>
    /// nUnitMaintainCount is stored on the UnitDataSet and reaches TriggerEffect_ArmyDeploy for
    /// that unit type.
    /// </summary>
    public int UtilsWA_SpawnWaveLoop(float nDelay, int nPlayer, string strUnitType, int nUnitsPerGroup, int nUnitMaintainCount, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck)
    {
        List<UnitDataSet> UnitData = new List<UnitDataSet>();

        UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup, nUnitMaintainCount));

        return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0f, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck);
    }

    public int UtilsWA_SpawnWaveLoop(float nDelay, int nPlayer, string strUnitType, int nUnitsPerGroup, int nGroupCount, float nGroupInterval, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck)
    {
        List<UnitDataSet> UnitData = new List<UnitDataSet>();

        UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup));

        return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck);
    }

    /// <summary>
    /// Forwards as a single group with no stagger.
    /// </summary>
    public int UtilsWA_SpawnWaveLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck)
    {
        return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0f, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck);
    }

    public int UtilsWA_ConditionalSpawnWaveLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck)
    {
        return UtilsWA_ConditionalSpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0f, ConditionalAction, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, -1);
    }

    /// <summary>
    /// Forwards with -1, so each group gets its own new army.
    /// </summary>
    public int UtilsWA_SpawnWaveLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck)
    {
        return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, -1);
    }

    /// <summary>
    /// Spawns nGroupCount groups staggered by nGroupInterval. With nDelay 30, nGroupInterval 10 and
    /// 3 groups, the groups start at 30, 40 and 50. Returns the deploy trigger of the last group,
    /// or 0 when nGroupCount is 0 or less.
    /// </summary>
    public int UtilsWA_SpawnWaveLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck, int PredefinedArmyID)
    {
        int LastTrigger = 0;

        for (int i = 0; i < nGroupCount; i++)
        {
            float DelayOffset = nDelay + (nGroupInterval * i);
            // Picked again for every group, so groups of one wave can start at different
            // locations.
            int SpawnLocIndex = RandInt(0, SpawnLocList.Count - 1); // Randomly select the spawn location
            string SpawnLoc = SpawnLocList[SpawnLocIndex];

            // A non-negative PredefinedArmyID makes every group deploy into that one army; -1 lets
            // Core_SpawnGroup create one army per group.
            LastTrigger = Core_SpawnGroup(DelayOffset, nPlayer, UnitData, SpawnLoc, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, false, null, null, null, PredefinedArmyID);
        }

        return LastTrigger;
    }

    /// <summary>
    /// Same as the plain wave loop, but after each group is built the callback receives that
    /// group's deploy trigger ID so it can add conditions to it. The callback runs after
    /// Core_SpawnGroup has already advanced m_CurrentGroupIndex.
    /// </summary>
    public int UtilsWA_ConditionalSpawnWaveLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck, int PredefinedArmyID)
    {
        int LastTrigger = 0;

        for (int i = 0; i < nGroupCount; i++)
        {
            float DelayOffset = nDelay + (nGroupInterval * i);
            int SpawnLocIndex = RandInt(0, SpawnLocList.Count - 1); // Randomly select the spawn location
            string SpawnLoc = SpawnLocList[SpawnLocIndex];

            LastTrigger = Core_SpawnGroup(DelayOffset, nPlayer, UnitData, SpawnLoc, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, false, null, null, null, PredefinedArmyID);

            // With a null callback this behaves like UtilsWA_SpawnWaveLoop.
            if (ConditionalAction != null) { ConditionalAction(LastTrigger); }
        }

        return LastTrigger;
    }

    public int UtilsWA_SpawnTransport(float nDelay, int nPlayer, string strTransportType, string strUnitType, int nUnitsPerGroup, List<string> SpawnLocList, List<string> TargetLocList, List<string> AttackLocList)
    {
        List<UnitDataSet> UnitData = new List<UnitDataSet>();

        UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup));

        return UtilsWA_SpawnTransportLoop(nDelay, nPlayer, strTransportType, UnitData, SpawnLocList, TargetLocList, 0f, false, AttackLocList);
    }

    /// <summary>
    /// One-shot transport: loop interval 0 and no army check.
    /// </summary>
    public int UtilsWA_SpawnTransport(float nDelay, int nPlayer, string strTransportType, List<UnitDataSet> UnitData, List<string> SpawnLocList, List<string> TargetLocList, List<string> AttackLocList)
    {
        return UtilsWA_SpawnTransportLoop(nDelay, nPlayer, strTransportType, UnitData, SpawnLocList, TargetLocList, 0f, false, AttackLocList);
    }

    public int UtilsWA_SpawnTransportLoop(float nDelay, int nPlayer, string strTransportType, string strUnitType, int nUnitsPerGroup, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck, List<string> AttackLocList)
    {
        List<UnitDataSet> UnitData = new List<UnitDataSet>();

        UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup));

        return UtilsWA_SpawnTransportLoop(nDelay, nPlayer, strTransportType, UnitData, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, AttackLocList);
    }

    /// <summary>
    /// Builds a single transport group. The transport army holds one unit of strTransportType, and
    /// UnitData becomes the passengers, which the drop-off trigger deploys later into a second
    /// army. The transport never uses a predefined army.
    /// </summary>
    public int UtilsWA_SpawnTransportLoop(float nDelay, int nPlayer, string strTransportType, List<UnitDataSet> UnitData, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck, List<string> AttackLocList)
    {
        List<UnitDataSet> TransportData = new List<UnitDataSet>();
        TransportData.Add(new UnitDataSet(strTransportType, 1));
        int SpawnLocIndex = RandInt(0, SpawnLocList.Count - 1); // Randomly select the spawn location
        string SpawnLoc = SpawnLocList[SpawnLocIndex];
        // As the last entry of the move route, the drop-off point is reached only after the
        // transport has passed every earlier target.
        string DropOffLoc = TargetLocList[TargetLocList.Count - 1]; // Select the furthest drop off location
        int AttackLocIndex = RandInt(0, AttackLocList.Count - 1); // Randomly select the attack location
        string AttackLoc = AttackLocList[AttackLocIndex];

        // Passing the passengers, drop location and attack location, all non-null, is what marks
        // this group as a transport in Core_SpawnGroup.
        return Core_SpawnGroup(nDelay, nPlayer, TransportData, SpawnLoc, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, false, UnitData, DropOffLoc, AttackLoc, -1);
    }

    /// <summary>
    /// Wraps one unit type and spawns one non-looping patrol.
    /// </summary>
    public int UtilsWA_SpawnPatrol(float nDelay, int nPlayer, string strUnitType, int nUnitCount, List<string> SpawnLocList, List<string> PatrolLocList)
    {
        List<UnitDataSet> UnitData = new List<UnitDataSet>();

        UnitData.Add(new UnitDataSet(strUnitType, nUnitCount));

        return UtilsWA_SpawnPatrol(nDelay, nPlayer, UnitData, SpawnLocList, PatrolLocList);
    }

    public int UtilsWA_SpawnPatrol(float nDelay, int nPlayer, string strUnitType, int nUnitCount, int nUnitMaintainCount, List<string> SpawnLocList, List<string> PatrolLocList)
    {
        List<UnitDataSet> UnitData = new List<UnitDataSet>();

        UnitData.Add(new UnitDataSet(strUnitType, nUnitCount, nUnitMaintainCount));

        return UtilsWA_SpawnPatrol(nDelay, nPlayer, UnitData, SpawnLocList, PatrolLocList);
    }

    /// <summary>
    /// One patrol group with no loop. Core_SpawnGroup then always gates the deploy behind a
    /// separate delay trigger, even when nDelay is 0.
    /// </summary>
    public int UtilsWA_SpawnPatrol(float nDelay, int nPlayer, List<UnitDataSet> UnitData, List<string> SpawnLocList, List<string> PatrolLocList)
    {
        int SpawnLocIndex = RandInt(0, SpawnLocList.Count - 1); // Randomly select the spawn location
        string SpawnLoc = SpawnLocList[SpawnLocIndex];

        return Core_SpawnGroup(nDelay, nPlayer, UnitData, SpawnLoc, PatrolLocList, 0f, false, true, null, null, null, -1);
    }

    /// <summary>
    /// Loop interval 0, so these patrol groups deploy once each.
    /// </summary>
    public int UtilsWA_ConditionalSpawnPatrol(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> PatrolLocList)
    {
        return UtilsWA_ConditionalSpawnPatrolLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, ConditionalAction, SpawnLocList, PatrolLocList, 0f);
    }

    public int UtilsWA_ConditionalSpawnPatrol(float nDelay, int nPlayer, List<UnitDataSet> UnitData, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> PatrolLocList)
    {
        return UtilsWA_ConditionalSpawnPatrolLoop(nDelay, nPlayer, UnitData, 1, 0f, ConditionalAction, SpawnLocList, PatrolLocList, 0f);
    }

    public int UtilsWA_SpawnPatrolLoop(float nDelay, int nPlayer, string strUnitType, int nUnitCount, int nUnitMaintainCount, List<string> SpawnLocList, List<string> PatrolLocList, float WaveLoopInterval)
    {
        List<UnitDataSet> UnitData = new List<UnitDataSet>();

        UnitData.Add(new UnitDataSet(strUnitType, nUnitCount, nUnitMaintainCount));

        return UtilsWA_SpawnPatrolLoop(nDelay, nPlayer, UnitData, SpawnLocList, PatrolLocList, WaveLoopInterval);
    }

    /// <summary>
    /// Patrol groups always pass bLoopArmyCheck true. With a positive WaveLoopInterval a group
    /// therefore re-deploys only once its army is dead; with WaveLoopInterval 0 there is no loop at
    /// all.
    /// </summary>
    public int UtilsWA_ConditionalSpawnPatrolLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> PatrolLocList, float WaveLoopInterval)
    {
        int LastTrigger = 0;

        for (int i = 0; i < nGroupCount; i++)
        {
            float DelayOffset = nDelay + (nGroupInterval * i);
            int SpawnLocIndex = RandInt(0, SpawnLocList.Count - 1); // Randomly select the spawn location
            string SpawnLoc = SpawnLocList[SpawnLocIndex];

            LastTrigger = Core_SpawnGroup(DelayOffset, nPlayer, UnitData, SpawnLoc, PatrolLocList, WaveLoopInterval, true, true, null, null, null, -1);
            // The callback gets the group's deploy trigger and must switch to it itself before
            // adding conditions.
            if (ConditionalAction != null) { ConditionalAction(LastTrigger); }
        }

        return LastTrigger;
    }

    /// <summary>
    /// Forwards as one group with no stagger.
    /// </summary>
    public int UtilsWA_SpawnPatrolLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, List<string> SpawnLocList, List<string> PatrolLocList, float WaveLoopInterval)
    {
        return UtilsWA_SpawnPatrolLoop(nDelay, nPlayer, UnitData, 1, 0f, SpawnLocList, PatrolLocList, WaveLoopInterval);
    }

    public int UtilsWA_SpawnPatrolLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, List<string> SpawnLocList, List<string> PatrolLocList, float WaveLoopInterval)
    {
        int LastTrigger = 0;

        for (int i = 0; i < nGroupCount; i++)
        {
            float DelayOffset = nDelay + (nGroupInterval * i);
            int SpawnLocIndex = RandInt(0, SpawnLocList.Count - 1); // Randomly select the spawn location
            string SpawnLoc = SpawnLocList[SpawnLocIndex];

            LastTrigger = Core_SpawnGroup(DelayOffset, nPlayer, UnitData, SpawnLoc, PatrolLocList, WaveLoopInterval, true, true, null, null, null, -1);
        }

        return LastTrigger;
    }

    /// <summary>
    /// Builds one group through UtilsWA_ConditionalSpawnWaveLoop (group count 1) and uses the
    /// callback to gate its deploy trigger. With a loop interval, the loop reactivates that same
    /// trigger, which still carries these conditions.
    /// </summary>
    public int UtilsWA_ConditionalAttackLoop(float nDelay, int nPlayer, int nTargetPlayer, List<UnitDataSet> UnitData, List<UnitDataSet> TargetUnitData, List<string> TargetLocList, List<string> SpawnLocList, float nWaveLoopInterval, bool bLoopArmyCheck)
    {
        // Each group deploys only once nTargetPlayer owns every unit count of TargetUnitData.
        Action<int> ConditionalAction = (int DeployTriggerID) =>
        {
            // Switching first puts the conditions on the deploy trigger no matter which trigger is
            // current when the callback runs.
            SwitchToTrigger(DeployTriggerID);
            // One unit-count condition per entry; an empty TargetUnitData adds none.
            foreach (UnitDataSet TargetUnit in TargetUnitData) { TriggerCondition_UnitCount(nTargetPlayer, TargetUnit.UnitType, TargetUnit.UnitCount); }
        };

        return UtilsWA_ConditionalSpawnWaveLoop(nDelay, nPlayer, UnitData, ConditionalAction, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck);
    }

    #endregion

    #region Spawn Core
    // Core Function for all external calls
    int Core_SpawnGroup(float nDelay, int nPlayer, List<UnitDataSet> UnitData, string strSpawnLoc, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck, bool bPatrol, List<UnitDataSet> DropOffUnitData, string strDropLoc, string strAttackLoc, int PredefinedArmyID)
    {
        // Runs before any group trigger is created, so the AttackManagement trigger precedes the
        // first group's triggers.
        UtilsAH_InitAttackManagement(); // Initialize our management triggers if it hasn't been already

        int SpawnedArmyID = PredefinedArmyID;

        // A negative ID means no predefined army; for example, group 1001 gets a new army named
        // Enemy_SpawnedUnits_1001.
        if (SpawnedArmyID < 0) { SpawnedArmyID = CreateArmy(nPlayer, "Enemy_SpawnedUnits_" + m_CurrentGroupIndex); }

        // The deploy trigger holds one deploy effect per UnitData entry. Its ID is what this
        // method returns and what the delay, loop and callback code target.
        int delayCompleteTriggerID = UtilsAH_AddTrigger_DEPLOY2(SpawnedArmyID, nPlayer, UnitData, strSpawnLoc, m_CurrentGroupIndex);

        // Patrols without a loop, and all looping groups, have the deploy trigger turned off and
        // started by a separate Delay trigger. The loop then reactivates that same deploy trigger
        // after each interval.
        if (bPatrol && nWaveLoopInterval <= 0f)
        {
            UtilsAH_AddTrigger_DELAY(nDelay, delayCompleteTriggerID, m_CurrentGroupIndex); // Start patrols after the delay if there is no loop
        }
        else if (nWaveLoopInterval > 0)
        {
            UtilsAH_AddTrigger_DELAY(nDelay, delayCompleteTriggerID, m_CurrentGroupIndex);
            UtilsAH_AddTrigger_LOOP(nWaveLoopInterval, delayCompleteTriggerID, m_CurrentGroupIndex, SpawnedArmyID, nPlayer, bLoopArmyCheck);
        }
        else if (nDelay > 0) // Start after a delay without looping
        {
            // Non-looping waves put the timer straight on the deploy trigger, which stays active;
            // with nDelay 0 the deploy trigger gets no condition here.
            SwitchToTrigger(delayCompleteTriggerID);
            TriggerCondition_Timer(nDelay);
        }

        bool HasTransport = false; // Check if this is dropoff group

        // All three drop-off arguments must be non-null; in this code only
        // UtilsWA_SpawnTransportLoop supplies them.
        if (DropOffUnitData != null && strDropLoc != null && strAttackLoc != null) { HasTransport = true; }

        // The move trigger is activated by the deploy trigger, and its ID is needed to chain the
        // drop-off trigger after it.
        int nextTriggerID = UtilsAH_AddTrigger_MOVEMENT(SpawnedArmyID, nPlayer, TargetLocList, bPatrol, delayCompleteTriggerID, m_CurrentGroupIndex, strSpawnLoc, HasTransport);

        if (HasTransport)
        {
            // Passengers get their own army so they can be sent to the attack location apart from
            // the transport.
            int DropOffLaunchedArmyID = CreateArmy(nPlayer, "Enemy_DropOffUnits_" + m_CurrentGroupIndex);
            UtilsAH_AddTrigger_DROPOFF(SpawnedArmyID, DropOffLaunchedArmyID, nPlayer, DropOffUnitData, strDropLoc, strAttackLoc, nextTriggerID, m_CurrentGroupIndex);
        }

        // Incremented only after all of this group's triggers and armies are named, so they share
        // one index.
        m_CurrentGroupIndex+=1; // Increment the group index

        // Returns the deploy trigger, not the move or drop-off trigger, so callers and callbacks
        // target the spawn step.
        return delayCompleteTriggerID;
    }
    #endregion

    #region Attack Helpers
    /// <summary>
    /// Called for every group, but the flag limits the trigger and population cap setup to the
    /// first call on this RMScript.
    /// </summary>
    void UtilsAH_InitAttackManagement()
    {
        if (m_AttackManagementInitialized) { return; }
        m_AttackManagementInitialized = true;

        CreateTrigger("AttackManagement");
        TriggerEffect_SetPopulationCap(m_MaxPopAllowed);
    }

    /// <summary>
    /// Prefixes the name, so Camp becomes Area:Camp.
    /// </summary>
    string UtilsAH_ConvertAreaToTriggerString(string strAreaName)
    {
        return "Area:" + strAreaName;
    }

    // Deploys every UnitDataSet into the army at strLoc, from the current trigger.
    void UtilsAH_DeployUnits(int nArmyID, int nPlayer, List<UnitDataSet> UnitData, string strLoc)
    {
        // Each entry becomes one deploy effect carrying its count and maintain count, in UnitData
        // order; an empty list adds none.
        foreach (UnitDataSet Unit in UnitData) { TriggerEffect_ArmyDeploy(nPlayer, nArmyID, Unit.UnitType, Unit.UnitCount, Unit.UnitMaintainCount, strLoc); }
    }

    int UtilsAH_AddTrigger_DEPLOY2(int nArmyID, int nPlayer, List<UnitDataSet> UnitData, string strSpawnLoc, int nGroupIndex)
    {
        // The deploy effects added next land on this newly created trigger.
        int DeployTriggerID = CreateTrigger("Deploy_" + nGroupIndex);
        UtilsAH_DeployUnits(nArmyID, nPlayer, UnitData, strSpawnLoc);
        return DeployTriggerID;
    }

    /// <summary>
    /// Turns the deploy trigger off and creates a Delay trigger whose timer turns it back on, so
    /// the deploy waits for nDelay.
    /// </summary>
    void UtilsAH_AddTrigger_DELAY(float nDelay, int nDeployID, int nGroupIndex)
    {
        // The deploy trigger must be current so that TriggerSetActive applies to it and not to the
        // trigger created below.
        SwitchToTrigger(nDeployID);
        TriggerSetActive(false);

        CreateTrigger("Delay_" + nGroupIndex);
        TriggerCondition_Timer(nDelay);
        TriggerEffect_ActivateTrigger(nDeployID);
    }

    /// <summary>
    /// Sets up the re-deploy cycle: the deploy trigger activates the inactive, looping Loop
    /// trigger, whose timer, plus a dead-army condition when bLoopArmyCheck is set, activates the
    /// deploy trigger again.
    /// </summary>
    void UtilsAH_AddTrigger_LOOP(float nInterval, int nDeployID, int nGroupIndex, int nArmyID, int nPlayer, bool bLoopArmyCheck)
    {
        int LoopTriggerID = CreateTrigger("Loop_" + nGroupIndex);
        TriggerSetActive(false);
        TriggerSetLoop(true);
        TriggerCondition_Timer(nInterval);
        // With the check, the next group of this army comes only after the previous one is wiped
        // out; without it, only the timer gates it.
        if (bLoopArmyCheck) { TriggerCondition_ArmyDead(nArmyID); }
        TriggerEffect_ActivateTrigger(nDeployID);

        // Each deploy starts the loop again.
        SwitchToTrigger(nDeployID);
        TriggerEffect_ActivateTrigger(LoopTriggerID);
    }

    /// <summary>
    /// Creates the inactive Move trigger with either one move effect per target in list order or a
    /// single patrol order, and makes the deploy trigger activate it, so every deploy is followed
    /// by movement.
    /// </summary>
    int UtilsAH_AddTrigger_MOVEMENT(int nArmyID, int nPlayer, List<string> TargetLocList, bool bPatrol, int nDeployID, int nGroupIndex, string strSpawnLoc, bool bTransport)
    {
        int MoveTriggerID = CreateTrigger("Move_" + nGroupIndex);
        TriggerSetActive(false);

        if (bPatrol)
        {
            List<string> PatrolRoute = new List<string>();
            // The spawn point leads the route, so a patrol given targets A and B runs Spawn, A, B.
            PatrolRoute.Add(strSpawnLoc);
            PatrolRoute.AddRange(TargetLocList);
            TriggerEffect_ArmyPatrol(nPlayer, nArmyID, PatrolRoute);
        }
        else
        {
            // A transport only carries its passengers, so it moves without attacking.
            foreach (string TargetLoc in TargetLocList) { TriggerEffect_ArmyMove(nPlayer, nArmyID, TargetLoc, !bTransport); }
        }

        // Switching back also leaves the deploy trigger current when this method returns.
        SwitchToTrigger(nDeployID);
        TriggerEffect_ActivateTrigger(MoveTriggerID);
        return MoveTriggerID;
    }

    /// <summary>
    /// Stays inactive until the Move trigger activates it. It then waits for the transport army to
    /// reach strDropLoc, deploys the passengers there into their own army and sends them,
    /// attacking, to strAttackLoc.
    /// </summary>
    void UtilsAH_AddTrigger_DROPOFF(int nTransportArmyID, int nDropArmyID, int nPlayer, List<UnitDataSet> DropOffUnitData, string strDropLoc, string strAttackLoc, int nMoveID, int nGroupIndex)
    {
        int DropOffTriggerID = CreateTrigger("DropOff_" + nGroupIndex);
        TriggerSetActive(false);
        TriggerCondition_ArmyAt(nTransportArmyID, strDropLoc);
        UtilsAH_DeployUnits(nDropArmyID, nPlayer, DropOffUnitData, strDropLoc);
        TriggerEffect_ArmyMove(nPlayer, nDropArmyID, strAttackLoc, true);

        // Leaves the Move trigger current on return.
        SwitchToTrigger(nMoveID);
        TriggerEffect_ActivateTrigger(DropOffTriggerID);
    }
    #endregion
}

// One unit type of a spawned group: how many to deploy and how many to keep alive (0: none).
public class UnitDataSet
{
    /// <summary>
    /// These values are handed unchanged to TriggerEffect_ArmyDeploy by UtilsAH_DeployUnits.
    /// </summary>
    public string UnitType;
    public int UnitCount;
    public int UnitMaintainCount;

    /// <summary>
    /// Used by every overload in this file that takes no maintain count.
    /// </summary>
    public UnitDataSet(string strUnitType, int nUnitCount) : this(strUnitType, nUnitCount, 0) { }

    public UnitDataSet(string strUnitType, int nUnitCount, int nUnitMaintainCount)
    {
        UnitType = strUnitType;
        UnitCount = nUnitCount;
        UnitMaintainCount = nUnitMaintainCount;
    }
}
