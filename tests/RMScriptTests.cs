/*
 * Runs RMScript against the logging RandomMap and checks the text lines it leaves in
 * RandomMap.Log. The helpers clear the log, run either Main or one UtilsWA_ spawn helper, and then
 * find ids by parsing Army and Trigger creation lines. Army and trigger ids are never reset
 * between tests, so no test hardcodes them. Trigger contents come from the "Trigger N: " lines,
 * which follow the order of the calls, whether they set a condition, an effect or a flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// RandomMap.Log and the engine's ids are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RMScriptTests
{
    /// <summary>
    /// Lists given as spawn and target locations. The patrol test expects the spawn entry to come
    /// first on the route.
    /// </summary>
    static readonly List<string> SpawnLocList = new List<string> { "Area:Spawn" };
    static readonly List<string> TargetLocList = new List<string> { "Area:A", "Area:B" };

    /// <summary>
    /// Builds a one-entry unit set of nCount Spearman, the input the UtilsWA_ wave helpers take.
    /// </summary>
    static List<UnitDataSet> Units(int nCount) { return new List<UnitDataSet> { new UnitDataSet("Spearman", nCount) }; }

    /// <summary>
    /// Clears only the log. Variables set by an earlier test and the stub's running army and
    /// trigger counters remain.
    /// </summary>
    static RMScript NewScript()
    {
        RandomMap.Log.Clear();
        return new RMScript();
    }

    // As the host does: the variables as text, then Main.
    static List<string> GenerateMap(string strMapSize, string strPlayerLevel)
    {
        // Values are stored as strings, so these tests also exercise VariableGet converting text
        // to the script's requested type.
        RandomMap.VariableSet("mapSize", strMapSize);
        RandomMap.VariableSet("playerLevel", strPlayerLevel);
        NewScript().Main();
        // Returns the shared list itself, not a copy, so the next NewScript empties it.
        return RandomMap.Log;
    }

    static int TriggerID(string strName)
    {
        // Finds the one "Trigger <id> <name>" creation line. Single throws if the name was created
        // zero times or more than once. The name goes into the pattern unescaped, which suits the
        // plain word-and-underscore names used here.
        return RandomMap.Log.Select(line => Regex.Match(line, @"^Trigger (\d+) " + strName + "$")).Where(match => match.Success).Select(match => int.Parse(match.Groups[1].Value)).Single();
    }

    static List<string> TriggerLines(int nTriggerID)
    {
        // The colon keeps trigger 1 from matching lines of trigger 10 or 11.
        string Prefix = "Trigger " + nTriggerID + ": ";
        return RandomMap.Log.Where(line => line.StartsWith(Prefix)).Select(line => line.Substring(Prefix.Length)).ToList();
    }

    static List<string> Matching(string strPattern)
    {
        // Returns capture group 1 of each matching line in log order, so every pattern passed must
        // contain a group.
        return RandomMap.Log.Select(line => Regex.Match(line, strPattern)).Where(match => match.Success).Select(match => match.Groups[1].Value).ToList();
    }

    /// <summary>
    /// "LARGE" in capitals checks that the size name is read without regard to case. Each size
    /// fixes the expected map length and player count.
    /// </summary>
    [Theory]
    [InlineData("Small", 252, 1)]
    [InlineData("LARGE", 447, 4)]
    [InlineData("Huge", 322, 2)]
    public void MainGeneratesTheMapForItsSize(string strMapSize, int nLength, int nPlayers)
    {
        List<string> Log = GenerateMap(strMapSize, "20");

        Assert.Equal("Status 1%", Log.First());
        Assert.Equal("Status 100%", Log.Last());
        Assert.Contains("Map size=" + nLength + "m x " + nLength + "m", Log);
        // Counts scale with the player count: for example, 4 players give 28 hills, 32 forests and
        // 27 single herds.
        Assert.Equal(7 * nPlayers, Log.Count(line => Regex.IsMatch(line, @"^Area hill\d+ ")));
        Assert.Equal(8 * nPlayers, Log.Count(line => Regex.IsMatch(line, @"^Area forest\d+ ")));
        Assert.Equal(7 * nPlayers - 1, Log.Count(line => line.StartsWith("Place 1 herd ")));
        // The gold mines are expected as one centre placement for player 0, 5 per player, rather
        // than one placement per player.
        Assert.Contains("Place " + (5 * nPlayers) + " GoldMine [MineGold 1] at (0.5, 0.5) for player 0", Log);
        // The lake has 800 tiles a player; the map has (length / 2)^2 tiles.
        float LakeFraction = 800f * nPlayers / ((nLength / 2f) * (nLength / 2f));
        // Worked example for Small: 252 / 2 = 126 tiles a side, so 126² = 15876, and 800 / 15876 ≈
        // 0.05039 prints as "0.0504" with the same "0.####" format the stub uses. Only the lower
        // bound before "-" is checked.
        Assert.Contains(Log, line => line.StartsWith("Area big lake size " + LakeFraction.ToString("0.####", System.Globalization.CultureInfo.InvariantCulture) + "-"));
    }

    /// <summary>
    /// Each row pairs a player level with expected nugget stats and a map size with a nugget count.
    /// Values are compared as text, so trailing zeros are dropped, giving "0.7" rather than "0.70".
    /// </summary>
    [Theory]
    [InlineData("Small", "32", 4, "225", "0.27", "0.27")]
    [InlineData("Large", "99", 16, "700", "0.7", "0.7")]
    [InlineData("Standard", "5", 8, "150", "0.18", "0.15")]
    public void NuggetsFollowTheTierAndTheMapSize(string strMapSize, string strPlayerLevel, int nNuggets, string strHp, string strMeleeDps, string strRangedDps)
    {
        GenerateMap(strMapSize, strPlayerLevel);

        // The tier trigger must hold exactly these three effects, in this order, and nothing else.
        Assert.Equal(new List<string> { "effect ModifyProtoUnit Nugget Hitpoints " + strHp, "effect ModifyProtoUnit Nugget MeleeDPS " + strMeleeDps, "effect ModifyProtoUnit Nugget RangedDPS " + strRangedDps }, TriggerLines(TriggerID("GT_PlayerTier")));
        Assert.Contains("Place " + nNuggets + " Nugget [Nugget 1] at (0.5, 0.5) for player 0", RandomMap.Log);
    }

    [Fact]
    public void MainDeclaresElevenManagedAttacksOnQuestAreaA()
    {
        GenerateMap("Standard", "20");

        // Eleven attack groups are declared, yet the shared AttackManagement trigger must appear
        // only once.
        Assert.Single(RandomMap.Log, line => Regex.IsMatch(line, @"^Trigger \d+ AttackManagement$"));
        // Each group's Delay timer comes before its Loop timer.
        List<string> Timers = Matching(@"^Trigger \d+: condition Timer (\d+)$");
        // Each group logs its Delay timer and then its Loop timer, so even positions hold the 11
        // delays and odd positions the 11 loop intervals.
        Assert.Equal(new List<string> { "67", "87", "127", "290", "310", "127", "157", "187", "117", "147", "177" }, Timers.Where((value, index) => index % 2 == 0));
        Assert.Equal(new List<string> { "75", "63", "51", "45", "40", "105", "93", "81", "105", "93", "81" }, Timers.Where((value, index) => index % 2 == 1));
        // The groups are five tower thresholds, then three infantry and three archer counts, all
        // conditions on player 1's units.
        Assert.Equal(new List<string> { "Gr_Bldg_GuardTower 1", "Gr_Bldg_GuardTower 2", "Gr_Bldg_GuardTower 4", "Gr_Bldg_GuardTower 5", "Gr_Bldg_GuardTower 6", "AbstractInfantry 6", "AbstractInfantry 15", "AbstractInfantry 25", "AbstractArcher 6", "AbstractArcher 15", "AbstractArcher 25" }, Matching(@"^Trigger \d+: condition UnitCount player 1 (.+)$"));
        Assert.Equal(11, Matching(@"^Trigger \d+: effect ArmyMove player 4 army \d+ to (Area:Quest_Area_A) attack True$").Count);
        // Every deploy must use one of the two spawn areas. The missing ArmyDead lines show that
        // no loop in Main waits for its army to die.
        Assert.All(Matching(@"^Trigger \d+: effect ArmyDeploy player 4 army \d+ .+ at (.+)$"), loc => Assert.Contains(loc, new[] { "Area:Player1", "Area:Quest_Area_B" }));
        Assert.DoesNotContain(RandomMap.Log, line => line.Contains("ArmyDead"));

        // Each tower condition sits on the deploy trigger of its own group.
        int DeployID = TriggerID("Deploy_1003");
        Assert.Contains("condition UnitCount player 1 Gr_Bldg_GuardTower 4", TriggerLines(DeployID));
    }

    [Fact]
    public void SpawnWaveDeploysOneGroupAfterTheDelayAndAttacksEachTarget()
    {
        // Uses the overload without a group count, which the test expects to create a single
        // group, 1001.
        int DeployID = NewScript().UtilsWA_SpawnWave(10f, 2, Units(5), SpawnLocList, TargetLocList);

        // The wave also adds a population cap to AttackManagement.
        Assert.Contains("effect SetPopulationCap 180", TriggerLines(TriggerID("AttackManagement")));
        int ArmyID = int.Parse(Matching(@"^Army (\d+) Enemy_SpawnedUnits_1001 of player 2$").Single());
        Assert.Equal(DeployID, TriggerID("Deploy_1001"));
        int MoveID = TriggerID("Move_1001");
        // The deploy trigger waits 10 seconds and then activates the move trigger, which starts
        // inactive.
        Assert.Equal(new List<string> { "effect ArmyDeploy player 2 army " + ArmyID + " Spearman 5 maintain 0 at Area:Spawn", "condition Timer 10", "effect ActivateTrigger " + MoveID }, TriggerLines(DeployID));
        // One attack-move is logged per target, in list order.
        Assert.Equal(new List<string> { "active False", "effect ArmyMove player 2 army " + ArmyID + " to Area:A attack True", "effect ArmyMove player 2 army " + ArmyID + " to Area:B attack True" }, TriggerLines(MoveID));
    }

    [Fact]
    public void StaggeredGroupsEachGetAnArmyAndTheNextDelay()
    {
        // Three groups 5 seconds apart: the delays are 10 + 0·5, 10 + 1·5 and 10 + 2·5, giving 10,
        // 15 and 20. The returned id is that of the last group's deploy trigger.
        int DeployID = NewScript().UtilsWA_SpawnWave(10f, 2, Units(5), 3, 5f, SpawnLocList, TargetLocList);

        Assert.Equal(new List<string> { "1001", "1002", "1003" }, Matching(@"^Army \d+ Enemy_SpawnedUnits_(\d+) of player 2$"));
        Assert.Equal(new List<string> { "10", "15", "20" }, Matching(@"^Trigger \d+: condition Timer (\d+)$"));
        Assert.Equal(TriggerID("Deploy_1003"), DeployID);
    }

    [Fact]
    public void APredefinedArmyIsUsedAndNoneIsCreated()
    {
        // The trailing 7 is an existing army id, so the deploy uses army 7 and no Army line is
        // logged.
        int DeployID = NewScript().UtilsWA_SpawnWave(0f, 2, Units(5), SpawnLocList, TargetLocList, 7);

        Assert.DoesNotContain(RandomMap.Log, line => line.StartsWith("Army "));
        Assert.Equal("effect ArmyDeploy player 2 army 7 Spearman 5 maintain 0 at Area:Spawn", TriggerLines(DeployID)[0]);
        // A zero delay adds no Timer condition to this wave.
        Assert.DoesNotContain(RandomMap.Log, line => line.Contains("condition Timer"));
    }

    [Fact]
    public void AWaveOfNoGroupsSpawnsNothing()
    {
        // With zero groups nothing is logged, and 0 is returned in place of a trigger id.
        Assert.Equal(0, NewScript().UtilsWA_SpawnWave(10f, 2, Units(5), 0, 5f, SpawnLocList, TargetLocList));
        Assert.Empty(RandomMap.Log);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AWaveLoopRedeploysOnItsIntervalWithTheMaintainCount(bool bLoopArmyCheck)
    {
        // The loop wave takes one unit type and count, here 5 Spearman, with a maintain count of 3
        // and a 30-second interval.
        int DeployID = NewScript().UtilsWA_SpawnWaveLoop(10f, 2, "Spearman", 5, 3, SpawnLocList, TargetLocList, 30f, bLoopArmyCheck);

        int ArmyID = int.Parse(Matching(@"^Army (\d+) ").Single());
        int LoopID = TriggerID("Loop_1001");
        // The deploy trigger starts inactive, so only the Delay trigger can start it. Once
        // started, it activates both the loop and the move trigger.
        Assert.Equal(new List<string> { "effect ArmyDeploy player 2 army " + ArmyID + " Spearman 5 maintain 3 at Area:Spawn", "active False", "effect ActivateTrigger " + LoopID, "effect ActivateTrigger " + TriggerID("Move_1001") }, TriggerLines(DeployID));
        // The Delay trigger carries the 10-second delay and hands over to the deploy trigger.
        Assert.Equal(new List<string> { "condition Timer 10", "effect ActivateTrigger " + DeployID }, TriggerLines(TriggerID("Delay_1001")));
        List<string> LoopLines = new List<string> { "active False", "loop True", "condition Timer 30", "effect ActivateTrigger " + DeployID };
        // With the army check, the ArmyDead condition sits after the timer, at index 3, before the
        // re-deploy effect.
        if (bLoopArmyCheck) { LoopLines.Insert(3, "condition ArmyDead " + ArmyID); }
        Assert.Equal(LoopLines, TriggerLines(LoopID));
    }

    [Fact]
    public void AConditionalWaveRunsTheActionOncePerGroupWithThatGroupsTrigger()
    {
        List<int> ActionTriggers = new List<int>();
        // The callback receives each group's deploy trigger id once that group's triggers exist.
        int DeployID = NewScript().UtilsWA_ConditionalSpawnWave(0f, 2, Units(5), 2, 5f, (int nTriggerID) =>
        {
            // The group's triggers exist by the time the action runs.
            Assert.Contains(RandomMap.Log, line => line.StartsWith("Trigger " + nTriggerID + " Deploy_"));
            ActionTriggers.Add(nTriggerID);
        }, SpawnLocList, TargetLocList);

        // The action runs once per group, in group order.
        Assert.Equal(new List<int> { TriggerID("Deploy_1001"), TriggerID("Deploy_1002") }, ActionTriggers);
        Assert.Equal(ActionTriggers.Last(), DeployID);
    }

    [Fact]
    public void ATransportDropsItsPassengersAtTheLastTargetIntoTheirOwnArmy()
    {
        // The transport gets its own army for the boat, and a separate DropOff army carries the 4
        // passengers.
        NewScript().UtilsWA_SpawnTransport(5f, 2, "Boat", "Spearman", 4, SpawnLocList, TargetLocList, new List<string> { "Area:C" });

        int TransportArmyID = int.Parse(Matching(@"^Army (\d+) Enemy_SpawnedUnits_1001 of player 2$").Single());
        int DropArmyID = int.Parse(Matching(@"^Army (\d+) Enemy_DropOffUnits_1001 of player 2$").Single());
        int MoveID = TriggerID("Move_1001");
        int DropOffID = TriggerID("DropOff_1001");
        Assert.Equal("effect ArmyDeploy player 2 army " + TransportArmyID + " Boat 1 maintain 0 at Area:Spawn", TriggerLines(TriggerID("Deploy_1001"))[0]);
        // The boat moves without attacking through every target, and then activates the drop-off
        // trigger.
        Assert.Equal(new List<string> { "active False", "effect ArmyMove player 2 army " + TransportArmyID + " to Area:A attack False", "effect ArmyMove player 2 army " + TransportArmyID + " to Area:B attack False", "effect ActivateTrigger " + DropOffID }, TriggerLines(MoveID));
        // The drop-off waits for the boat at the last target, here Area:B, deploys the passengers
        // there and attack-moves them over the drop targets.
        Assert.Equal(new List<string> { "active False", "condition ArmyAt " + TransportArmyID + " Area:B", "effect ArmyDeploy player 2 army " + DropArmyID + " Spearman 4 maintain 0 at Area:B", "effect ArmyMove player 2 army " + DropArmyID + " to Area:C attack True" }, TriggerLines(DropOffID));
    }

    [Fact]
    public void APatrolWithoutALoopStartsFromItsDelayTriggerAndPatrolsFromTheSpawn()
    {
        // A patrol with a zero delay, and no loop.
        int DeployID = NewScript().UtilsWA_SpawnPatrol(0f, 2, "Spearman", 3, SpawnLocList, TargetLocList);

        int ArmyID = int.Parse(Matching(@"^Army (\d+) ").Single());
        Assert.Equal("active False", TriggerLines(DeployID)[1]);
        // Unlike SpawnWave, a zero delay still produces a Delay trigger with "Timer 0".
        Assert.Equal(new List<string> { "condition Timer 0", "effect ActivateTrigger " + DeployID }, TriggerLines(TriggerID("Delay_1001")));
        // The patrol route is the spawn followed by each target.
        Assert.Equal(new List<string> { "active False", "effect ArmyPatrol player 2 army " + ArmyID + " route Area:Spawn, Area:A, Area:B" }, TriggerLines(TriggerID("Move_1001")));
    }

    [Fact]
    public void AConditionalPatrolLoopAlwaysChecksItsArmyAndRunsTheActionPerGroup()
    {
        List<int> ActionTriggers = new List<int>();
        // The loop flag is not passed here, yet each of the 2 groups is expected to log an
        // ArmyDead condition.
        NewScript().UtilsWA_ConditionalSpawnPatrolLoop(0f, 2, Units(3), 2, 5f, ActionTriggers.Add, SpawnLocList, TargetLocList, 20f);

        Assert.Equal(new List<int> { TriggerID("Deploy_1001"), TriggerID("Deploy_1002") }, ActionTriggers);
        Assert.Equal(2, RandomMap.Log.Count(line => line.Contains("condition ArmyDead")));
        Assert.Equal(2, RandomMap.Log.Count(line => line.Contains("effect ArmyPatrol")));
    }
}
