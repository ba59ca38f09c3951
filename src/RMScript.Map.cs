/*
 * Generates a square, coast-themed random map with quest areas, terrain features, resources,
 * animals, nuggets and timed attacks. Main reads the mapSize variable and derives a player count
 * and tile count from it, which scale most feature counts below. UtilsGT_PreInit must run first
 * because it fills terrainList and animalList and picks a region. GetTerrain and UtilsGT_PreInit
 * then copy strings into the class fields that Main's areas, constraints and object definitions
 * read. Features are built in sequence so each later one can be constrained by classes and objects
 * placed earlier. The last steps place nuggets and register the attack triggers that target the
 * quest areas.
 */
using System;
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
   public override void Main()
   {
      // Must come first: it fills terrainList, which GetTerrain reads below, and sets
      // huntableType, predatorType and dangerousType, which the constraints further down read.
      UtilsGT_PreInit();
      RandomMap.SetStatusText("", 0.01f);    // 1%
      // set up scenario size
      string mapSize = RandomMap.VariableGet("mapSize", "Standard");
      // These defaults apply to "Standard" and to any value that matches neither comparison below.
      int numPlayers = 2;
      int numTiles   = 26000;
      // The third argument true makes the comparison ignore case, so "small" and "SMALL" also
      // match.
      if (string.Compare(mapSize, "Small", true) == 0) {
         numTiles = 16000;
         numPlayers = 1;
      }
      if (string.Compare(mapSize, "Large", true) == 0) {
         numTiles = 50000;
         numPlayers = 4;
      }
      // The side length is twice the square root of the tile count, truncated. For example, 26000
      // tiles gives 2 × 161.25 ≈ 322.5, so 322 m; 16000 gives 252 m; 50000 gives 447 m.
      int length = (int)(2.0 * System.Math.Sqrt(numTiles));
      RandomMap.Info("Map size=" + length + "m x " + length + "m");

      // request the specified map dimensions, square in shape
      RandomMap.SetMapSize(length, length);
                  // Copies the "Greek Coast" strings into the fields; this has to happen before
                  // the next calls, which read baseMix, and before the lake, cliff and forest
                  // setups, which use waterType, cliffType and forestType.
                  GetTerrain("Greek Coast");
      RandomMap.SetMapElevationParameters(ElevationType.ELEVATION_NONE, 0.02f, 7, 0.5f, 8.0f);

      RandomMap.InitializeAsLandWithMix(this.baseMix, 5.0f, 0.0f);

      RandomMap.SetWorldCircleConstraint(true);
      RandomMap.SetMapType("grass");

      RandomMap.SetStatusText("", 0.10f);

      // define player areas
      Class playerClass = new Class("player");
      Class cliffClass = new Class("cliff");
      Class forestClass = new Class("forest");
      Class questTargetsClass = new Class("questTargets");
      Class questAreaClass = new Class("questArea");
      Class waterClass = new Class("water");
      Class hillClass = new Class("hill");

      // define constraints
      Constraint playerAvoidance = new ClassDistanceConstraint("avoid all", Class.All, 2.0f);
      // Each constraint is built once and then shared by every area or object that adds it, so
      // changing a distance here affects all of those users.
      Constraint forestPlayerAvoidance = new ClassDistanceConstraint("keep away from the player", playerClass, 35.0f);
      Constraint forestPlayerAvoidanceFar = new ClassDistanceConstraint("keep away from the player far", playerClass, 60.0f);
      Constraint questTargetConstraint = new ClassDistanceConstraint("quest target constraint", questTargetsClass, 5.0f);
      Constraint questTargetConstraintFar = new ClassDistanceConstraint("quest target constraint far", questTargetsClass, 30.0f);
      Constraint questAreaAvoidance = new ClassDistanceConstraint("avoid quest area", questAreaClass, 20.0f);
      Constraint forestWaterAvoidance = new TerrainDistanceConstraint("avoid water", "Land", false, 5.0f);
      Constraint forestForestAvoidance = new ClassDistanceConstraint("avoid forest", forestClass, 5.0f);
      Constraint landConstraint = new TerrainDistanceConstraint("land constraint", "Land", true, 3.0f);
      Constraint forestObjectConstraint = new TypeDistanceConstraint("forest", "resource", 4.0f);
      Constraint hillConst = new ClassDistanceConstraint("hill v hill", hillClass, 35.0f);
      Constraint forestVsForestConstraint = new ClassDistanceConstraint("forest vs forest", forestClass, 50.0f);
      Constraint goldConstraint = new TypeDistanceConstraint("gold vs gold", "MineGold", 75.0f);
      Constraint stoneConstraint = new TypeDistanceConstraint("stone vs stone", "MineStone", 75.0f);
      // huntableType already holds the region's huntable animal, set by UtilsGT_PreInit.
      Constraint deerConstraint = new TypeDistanceConstraint("deer vs deer", huntableType, 30.0f);
      Constraint deerGoldConstraint = new TypeDistanceConstraint("deer vs gold", "gold", 5.0f);
         deerGoldConstraint.SetBufferDistance(10.0f);
      Constraint deerStoneConstraint = new TypeDistanceConstraint("deer vs stone", "stone", 5.0f);
         deerStoneConstraint.SetBufferDistance(10.0f);
      Constraint deerTreeConstraint = new TypeDistanceConstraint("deer vs tree", "tree", 6.0f);
         deerTreeConstraint.SetBufferDistance(10.0f);
      Constraint predatorConstraint = new TypeDistanceConstraint("predator vs predator", predatorType, 50.0f);
      Constraint predatorForestAvoidance = new ClassDistanceConstraint("predator vs forest", forestClass, 10.0f);
      Constraint berryConstraint = new TypeDistanceConstraint("berry vs berry", "BerryBush", 40.0f);
      Constraint berryForestAvoidance = new ClassDistanceConstraint("berry vs forest", forestClass, 10.0f);
      Constraint fishConstraint = new TypeDistanceConstraint("fish vs fish", "Resource_Fish", 12.0f);
      // This is a maximum-distance constraint, unlike the minimum-distance constraints around it;
      // the shore fish use it to stay within 6 of "Land".
      Constraint fishNearShoreConstraint = new TerrainMaxDistanceConstraint("fish Near Shore", "Land", true, 6.0f);
      Constraint dangerousConstraint = new TypeDistanceConstraint("dangerous vs dangerous", dangerousType, 60.0f);
      Constraint dangerousForestAvoidance = new ClassDistanceConstraint("dangerous vs forest", forestClass, 10.0f);

      // setup player locations
      RandomMap.SetStatusText("", 0.30f);
      RandomMap.SetPlacementTeam(0);
      RandomMap.SetPlacementSection(0.56f, 0.68f);
      RandomMap.PlacePlayersCircular(0.30f, 0.30f, 0.0f);

      // Receives playerClass, the same class that the forestPlayerAvoidance constraints above
      // measure against.
      CreatePlayerAreas(playerClass, 100, false);

      // ---- Areas

      RandomMap.SetStatusText("", 0.40f);

      // Create quest Area A
      Area questAreaA = new Area("Quest_Area_A");
      // The area names given to the constructors are reused as strings in ManagedAttacks
      // ("Quest_Area_A" and "Quest_Area_B"), so renaming one without the other breaks the attack
      // setup.
      questAreaA.SetQuest(true);
      questAreaA.SetSize(RandomMap.AreaTilesToFraction(500), RandomMap.AreaTilesToFraction(500));
      questAreaA.SetLocation(0.8f, 0.4f);
      questAreaA.SetCoherence(1.0f);
      questAreaA.AddToClass(questAreaClass);
      questAreaA.Build();
      // Create quest Area B
      Area questAreaB = new Area("Quest_Area_B");
      questAreaB.SetQuest(true);
      questAreaB.SetSize(RandomMap.AreaTilesToFraction(500), RandomMap.AreaTilesToFraction(500));
      questAreaB.SetLocation(0.4f, 0.8f);
      questAreaB.SetCoherence(1.0f);
      questAreaB.AddToClass(questAreaClass);
      questAreaB.Build();
      // Create quest Area C
      Area questAreaC = new Area("Quest_Area_C");
      questAreaC.SetQuest(true);
      // Area C is only 50 tiles, a tenth of A and B, and it sits near a corner at (0.9, 0.1).
      questAreaC.SetSize(RandomMap.AreaTilesToFraction(50), RandomMap.AreaTilesToFraction(50));
      questAreaC.SetLocation(0.9f, 0.1f);
      questAreaC.SetCoherence(1.0f);
      questAreaC.AddToClass(questAreaClass);
      questAreaC.Build();

      // place quest targets and don't do a check failure
      PlaceExternalObjects(questTargetsClass, 0);

      // Runs after the quest targets are placed; it reads playerLevel and creates the trigger that
      // sets Nugget stats for the player's tier.
      UtilsGT_Init();

      //Create the lake
      Area bigLake = new Area("big lake");
      // The lake uses 800 tiles per player: 800 on Small, 1600 on Standard, 3200 on Large.
      bigLake.SetSize(RandomMap.AreaTilesToFraction((800 * numPlayers)), RandomMap.AreaTilesToFraction((800 * numPlayers)));
      bigLake.SetWaterType(waterType);
      bigLake.SetBaseHeight(4);
      bigLake.AddToClass(waterClass);
      bigLake.AddConstraint(playerAvoidance);
      bigLake.AddConstraint(questTargetConstraint);
      // Exempts the lake from the world-circle constraint switched on earlier, letting it sit near
      // the (0.78, 0.78) corner.
      bigLake.SetObeyWorldCircleConstraint(false);
        bigLake.SetLocation(0.78f, 0.78f);
        bigLake.AddInfluenceSegment(0.80f, 0.85f, 0.63f, 0.63f);
        bigLake.SetCoherence(0.3f);
        // A failed Build raises no warning, and Main goes on without checking the result.
        bigLake.SetWarnFailure(false);
      bigLake.Build();

      RandomMap.SetStatusText("", 0.50f);

     // This value is not read before it is reset to 0 ahead of the forest loop.
     int failCount = 0;
   // Create the central Cliff
     Area cliffArea = new Area("big cliff");
     // The cliff uses 400 tiles per player, half the lake's share.
     cliffArea.SetSize(RandomMap.AreaTilesToFraction((400 * numPlayers)), RandomMap.AreaTilesToFraction((400 * numPlayers)));
     cliffArea.SetWarnFailure(false);
     cliffArea.SetCliffType(cliffType);
     cliffArea.AddToClass(cliffClass);
     cliffArea.AddConstraint(playerAvoidance);
     // The cliff also keeps 5 from water by reusing the forest water-avoidance constraint.
     cliffArea.AddConstraint(forestWaterAvoidance);
     cliffArea.AddConstraint(questTargetConstraint);
     cliffArea.SetCliffEdge(2, 0.4f, 0.0f, 1.0f, 0);
     cliffArea.SetCliffHeight(6, 1.0f, 1.00f, false);
     cliffArea.SetMinBlobs(3);
     cliffArea.SetMaxBlobs(5);
     cliffArea.SetMinBlobDistance(15.0f);
     cliffArea.SetMaxBlobDistance(25.0f);
     cliffArea.SetSmoothDistance(12);
     cliffArea.SetLocation(0.5f, 0.5f);
     cliffArea.SetCoherence(0.4f);
     cliffArea.Build();
     // Created from the cliff area after it is built and then added to every hill and forest,
     // which keeps them 10 from the cliff edge.
     Constraint cliffEdgeConstraint = new CliffEdgeDistanceConstraint("cliff edge constraint", cliffArea, 10.0f);
   // Terrain
      RandomMap.SetStatusText("", 0.60f);

   {
   // Hills
     int numHills = (7 * numPlayers);

     // 7 hills per player: 7 on Small, 14 on Standard, 28 on Large.
     for (int i=0; i<numHills; i++)
     {
        Area hillArea = new Area("hill" + i);
        int hillSize = (RandomMap.RandInt(200, 500));
        float mfHillSize = RandomMap.AreaTilesToFraction(hillSize);
        hillArea.SetSize(mfHillSize, mfHillSize);
        hillArea.SetCoherence(RandomMap.RandFloat(0.7f, 0.9f));
        hillArea.SetSmoothDistance(RandomMap.RandInt(5, 10));
        hillArea.SetMinBlobs(2);
        hillArea.SetMaxBlobs(4);
        hillArea.SetMinBlobDistance(5.0f);
        hillArea.SetMaxBlobDistance(20.0f);
        // Maximum height grows linearly with size: 200 tiles gives 2.0, 350 gives 3.0 and 500
        // gives 4.0. At 200 tiles the random base height below can therefore only be 2.0.
        float maxHeight = 2.0f + (2.0f * (hillSize - 200) / 300.0f);
        float baseHeight = RandomMap.RandFloat(2.0f, maxHeight);
        hillArea.SetBaseHeight(baseHeight);
        hillArea.SetElevationType(ElevationType.ELEVATION_MODIFY);
        hillArea.SetElevationEdgeFalloffDist(6.0f);
        hillArea.SetElevationRelative(true);
        hillArea.SetHeightBlend(2);
        hillArea.SetWarnFailure(false);
        // hillConst keeps hills 35 apart; with SetWarnFailure(false), hills that cannot fit are
        // skipped silently.
        hillArea.AddConstraint(hillConst);
        hillArea.AddConstraint(cliffEdgeConstraint);
        hillArea.AddConstraint(questTargetConstraint);
        hillArea.AddToClass(hillClass);
        hillArea.Build();
     }
   }


   // forests
      int numForests = 8 * numPlayers;
      failCount = 0;
      // Loop indices are used up by failed attempts too, so fewer than numForests forests may be
      // built.
      for (int i=0; i<numForests; i++)
      {
         Area forestArea = new Area("forest" + i);
        forestArea.SetWarnFailure(false);
        // Each forest is sized between 250 and 350 tiles.
        forestArea.SetSize(RandomMap.AreaTilesToFraction(250), RandomMap.AreaTilesToFraction(350));
        forestArea.SetForestType(forestType);
        forestArea.SetForestDensity(1.0f);
        forestArea.SetForestClumpiness(0.4f);
        forestArea.SetForestUnderbrush(0.0f);
        forestArea.SetMinBlobs(2);
        forestArea.SetMaxBlobs(4);
        forestArea.SetMinBlobDistance(5.0f);
        forestArea.SetMaxBlobDistance(10.0f);
        forestArea.SetCoherence(.5f);
        forestArea.SetSmoothDistance(5);
        forestArea.AddToClass(forestClass);
        forestArea.AddConstraint(playerAvoidance);
        forestArea.AddConstraint(questAreaAvoidance);
        forestArea.AddConstraint(forestWaterAvoidance);
        forestArea.AddConstraint(forestVsForestConstraint);
        forestArea.AddConstraint(cliffEdgeConstraint);
        forestArea.AddConstraint(forestObjectConstraint);
        forestArea.AddConstraint(questTargetConstraint);
        // failCount counts consecutive failures only, because any success resets it. Five failures
        // in a row stop the loop: for example, failures at i = 3, 4, 5, 6 and 7 end it after 7,
        // and the rest are not attempted.
        if (forestArea.Build() == false)
        {
          failCount++;
          if (failCount < 5)
            continue;
          else
            break;
        } else {
          failCount = 0;
        }
      }

      // Gold near center
      RandomMap.SetStatusText("", 0.70f);

      // 5 gold mines per player are spread around the map centre, within half the map width in
      // meters. goldConstraint keeps the mines 75 apart, so the map may fit fewer than requested.
      int playerGoldAmount = (5 * numPlayers);
      ObjectDef playerGoldMine = new ObjectDef("GoldMine");
      playerGoldMine.AddItem("MineGold", 1, 0.0f);
      playerGoldMine.SetMinDistance(0.0f);
      playerGoldMine.SetMaxDistance(RandomMap.XFractionToMeters(0.50f));
      playerGoldMine.AddConstraint(playerAvoidance);
      playerGoldMine.AddConstraint(questTargetConstraint);
      playerGoldMine.AddConstraint(goldConstraint);
      playerGoldMine.PlaceAtLoc(0, 0.5f, 0.5f, playerGoldAmount);

      // Stone
      int playerStoneAmount = (5 * numPlayers);
      ObjectDef playerStoneMine = new ObjectDef("StoneMine");
      playerStoneMine.AddItem("MineStone", 1, 0.0f);
      playerStoneMine.SetMinDistance(0.0f);
      playerStoneMine.SetMaxDistance(RandomMap.XFractionToMeters(0.50f));
      playerStoneMine.AddConstraint(playerAvoidance);
      playerStoneMine.AddConstraint(questTargetConstraint);
      playerStoneMine.AddConstraint(stoneConstraint);
      playerStoneMine.PlaceAtLoc(0, 0.5f, 0.5f, playerStoneAmount);

      RandomMap.SetStatusText("", 0.80f);

    // One herd size is drawn once and shared by every hunting area below.
    int playerHerdSize = RandomMap.RandInt(6, 8);
      // Starting at 1 gives 7 × numPlayers − 1 herds: 6 on Small, 13 on Standard, 27 on Large.
      for (int i = 1; i < (7 * numPlayers); i++)
      {
         // Create a new hunting area instance
         RMScript.GenericHuntingArea huntingArea = new RMScript.GenericHuntingArea(region, huntableType, playerHerdSize);
         // Constraints have to be added to MainArea before Place, because Place builds the area.
         huntingArea.MainArea.AddConstraint(questTargetConstraint);
         huntingArea.MainArea.AddConstraint(forestWaterAvoidance);
         huntingArea.MainArea.AddConstraint(deerConstraint);
         huntingArea.MainArea.AddConstraint(deerGoldConstraint);
         huntingArea.MainArea.AddConstraint(deerStoneConstraint);
         huntingArea.MainArea.AddConstraint(deerTreeConstraint);
         huntingArea.Place();
      }

      ObjectDef predators = new ObjectDef("predator");
      // The number of predators in each group is drawn between 1 and the region's suggested count;
      // 2 × numPlayers groups are requested.
      int predatorNum = RandomMap.RandInt(1, suggestedPredatorNum);
      predators.AddItem(predatorType, predatorNum, 4.0f);
      predators.SetMinDistance(0.0f);
      predators.SetMaxDistance(RandomMap.XFractionToMeters(0.50f));
      predators.AddConstraint(playerAvoidance);
      predators.AddConstraint(predatorConstraint);
      predators.AddConstraint(predatorForestAvoidance);
      predators.AddConstraint(questTargetConstraintFar);
      predators.PlaceAtLoc(0, 0.5f, 0.5f, (2 * numPlayers));


      // place small dangerous animal groups
      int numDangerous = (3 * numPlayers);

      ObjectDef dangerousAnimals = new ObjectDef("dangerous");
      dangerousAnimals.AddItem(dangerousType, suggestedDangerousTypeNum, 4.0f);
      dangerousAnimals.SetMinDistance(0.0f);
      dangerousAnimals.SetMaxDistance(RandomMap.XFractionToMeters(0.50f));
      dangerousAnimals.AddConstraint(playerAvoidance);
      dangerousAnimals.AddConstraint(forestWaterAvoidance);
      dangerousAnimals.AddConstraint(dangerousConstraint);
      dangerousAnimals.AddConstraint(dangerousForestAvoidance);
      dangerousAnimals.AddConstraint(questTargetConstraint);
      // Starting at 1 gives numDangerous − 1 calls, each placing one group of
      // suggestedDangerousTypeNum animals: 5 groups on Standard.
      for (int i=1; i<numDangerous; i++)
         dangerousAnimals.PlaceAtLoc(0, 0.5f, 0.5f, 1);


      // Berry Bushes near center
      ObjectDef berryBunch = new ObjectDef("BerryBush");
        // Each bunch holds 4 bushes, and there are 3 bunches per player. forestPlayerAvoidanceFar
        // keeps them 60 from player areas.
        int numberOfBerryBushes = (3 * numPlayers);
        berryBunch.AddItem("BerryBush", 4, 3.0f);
      berryBunch.SetMinDistance(0.0f);
      berryBunch.SetMaxDistance(RandomMap.XFractionToMeters(0.50f));
      berryBunch.AddConstraint(playerAvoidance);
      berryBunch.AddConstraint(forestWaterAvoidance);
      berryBunch.AddConstraint(berryConstraint);
      berryBunch.AddConstraint(berryForestAvoidance);
      berryBunch.AddConstraint(forestPlayerAvoidanceFar);
      berryBunch.AddConstraint(questTargetConstraint);
      berryBunch.PlaceAtLoc(0, 0.5f, 0.5f, numberOfBerryBushes);

      // Lone Trees
      ObjectDef stragglerTrees = new ObjectDef("straggler tree");
      // Each straggler group is 3 trees plus 2 grass blades; 25 groups are placed per player.
      stragglerTrees.AddItem(stragglerTreeType, 3, 5.0f);
      stragglerTrees.AddItem(grassBladesType, 2, 2.0f);
      stragglerTrees.SetMinDistance(0.0f);
      stragglerTrees.SetMaxDistance(RandomMap.XFractionToMeters(0.50f));
      stragglerTrees.AddConstraint(playerAvoidance);
      stragglerTrees.AddConstraint(questTargetConstraint);
      stragglerTrees.PlaceAtLoc(0, 0.5f, 0.5f, (25 * numPlayers));

      // Fish on North Lake Shores
      ObjectDef lakeFishShore = new ObjectDef("North_Lake_Fish_Shore");
      lakeFishShore.AddItem("Resource_Fish", 1, 0.0f);
      lakeFishShore.SetMinDistance(0.0f);
      lakeFishShore.SetMaxDistance(RandomMap.XFractionToMeters(0.50f));
      lakeFishShore.AddConstraint(fishConstraint);
      lakeFishShore.AddConstraint(landConstraint);
        // Only the shore fish add this maximum-distance limit; the centre fish below use just the
        // fish spacing and landConstraint.
        lakeFishShore.AddConstraint(fishNearShoreConstraint);
      lakeFishShore.PlaceAtLoc(0, 0.5f, 0.5f, (2 * numPlayers));

      // Fish Center Lake
      ObjectDef lakeFishCenter = new ObjectDef("North_Lake_Fish_Center");
      lakeFishCenter.AddItem("Resource_Fish", 1, 0.0f);
      lakeFishCenter.SetMinDistance(0.0f);
      lakeFishCenter.SetMaxDistance(RandomMap.XFractionToMeters(0.50f));
      lakeFishCenter.AddConstraint(fishConstraint);
      lakeFishCenter.AddConstraint(landConstraint);
      lakeFishCenter.PlaceAtLoc(0, 0.5f, 0.5f, (2 * numPlayers));

      // Reuses the same mapSize string, so the nugget count follows the same Small, Standard and
      // Large choice as the player count.
      GenerateNuggets(mapSize, playerClass, questTargetsClass, cliffClass, false);

      ManagedAttacks();

      RandomMap.SetStatusText("", 1.00f);  // 100%
   }

   // Sets up the conditional attacks on the quest area.
   private void ManagedAttacks()
   {
      // Attacks target Quest_Area_A and spawn from Player1 and Quest_Area_B; the names are turned
      // into trigger strings by UtilsAH_ConvertAreaToTriggerString.
      List<string> targetAreaList = new List<string>();
         targetAreaList.Add(UtilsAH_ConvertAreaToTriggerString("Quest_Area_A"));

       List<string> spawnAreaList = new List<string>();
         spawnAreaList.Add(UtilsAH_ConvertAreaToTriggerString("Player1"));
         spawnAreaList.Add(UtilsAH_ConvertAreaToTriggerString("Quest_Area_B"));


      // Army A has 5 units (3 + 2) and army B has 8 (3 + 5); these lists are the third argument of
      // each attack loop below.
      List<UnitDataSet> InfantryArmyA = new List<UnitDataSet>
      {
        new UnitDataSet("Gr_Inf_Clubman", 3),
        new UnitDataSet("Npc_Inf_Bandit", 2)
      };

      List<UnitDataSet> InfantryArmyB = new List<UnitDataSet>
      {
        new UnitDataSet("Gr_Inf_Clubman", 3),
        new UnitDataSet("Npc_Inf_Bandit", 5)
      };

      // Towers
      List<UnitDataSet> towers1 = new List<UnitDataSet>{new UnitDataSet("Gr_Bldg_GuardTower", 1)};
      List<UnitDataSet> towers2 = new List<UnitDataSet>{new UnitDataSet("Gr_Bldg_GuardTower", 2)};
      List<UnitDataSet> towers4 = new List<UnitDataSet>{new UnitDataSet("Gr_Bldg_GuardTower", 4)};
      List<UnitDataSet> towers5 = new List<UnitDataSet>{new UnitDataSet("Gr_Bldg_GuardTower", 5)};
      List<UnitDataSet> towers6 = new List<UnitDataSet>{new UnitDataSet("Gr_Bldg_GuardTower", 6)};

      // Infantry
      List<UnitDataSet> infantryArmy6 = new List<UnitDataSet> {new UnitDataSet("AbstractInfantry", 6)};
      List<UnitDataSet> infantryArmy15 = new List<UnitDataSet> {new UnitDataSet("AbstractInfantry", 15)};
      List<UnitDataSet> infantryArmy25 = new List<UnitDataSet> {new UnitDataSet("AbstractInfantry", 25)};

      // Archers
      List<UnitDataSet> archerArmy6 = new List<UnitDataSet> {new UnitDataSet("AbstractArcher", 6)};
      List<UnitDataSet> archerArmy15 = new List<UnitDataSet> {new UnitDataSet("AbstractArcher", 15)};
      List<UnitDataSet> archerArmy25 = new List<UnitDataSet> {new UnitDataSet("AbstractArcher", 25)};


      // Each of the eleven calls keeps 4, 1, the same target and spawn lists, and false. Only the
      // first number, the army list, the second unit list and the second-to-last number change
      // between calls. Within each group the first number rises while the second-to-last number
      // falls.
      UtilsWA_ConditionalAttackLoop(67.0f, 4, 1, InfantryArmyA, towers1, targetAreaList, spawnAreaList, 75.0f, false);
      UtilsWA_ConditionalAttackLoop(87.0f, 4, 1, InfantryArmyA, towers2, targetAreaList, spawnAreaList, 63.0f, false);
      UtilsWA_ConditionalAttackLoop(127.0f, 4, 1, InfantryArmyB, towers4, targetAreaList, spawnAreaList, 51.0f, false);
      UtilsWA_ConditionalAttackLoop(290.0f, 4, 1, InfantryArmyB, towers5, targetAreaList, spawnAreaList, 45.0f, false);
      UtilsWA_ConditionalAttackLoop(310.0f, 4, 1, InfantryArmyB, towers6, targetAreaList, spawnAreaList, 40.0f, false);

      UtilsWA_ConditionalAttackLoop(127.0f, 4, 1, InfantryArmyA, infantryArmy6, targetAreaList, spawnAreaList, 105.0f, false);
      UtilsWA_ConditionalAttackLoop(157.0f, 4, 1, InfantryArmyA, infantryArmy15, targetAreaList, spawnAreaList, 93.0f, false);
      UtilsWA_ConditionalAttackLoop(187.0f, 4, 1, InfantryArmyB, infantryArmy25, targetAreaList, spawnAreaList, 81.0f, false);

      UtilsWA_ConditionalAttackLoop(117.0f, 4, 1, InfantryArmyA, archerArmy6, targetAreaList, spawnAreaList, 105.0f, false);
      UtilsWA_ConditionalAttackLoop(147.0f, 4, 1, InfantryArmyA, archerArmy15, targetAreaList, spawnAreaList, 93.0f, false);
      UtilsWA_ConditionalAttackLoop(177.0f, 4, 1, InfantryArmyB, archerArmy25, targetAreaList, spawnAreaList, 81.0f, false);
   }

   // Fills the terrain and animal tables, then draws the region and takes its animals.
   void UtilsGT_PreInit()
   {
      // Constructor order is base mix, water, cliff, forest, straggler tree, grass blades;
      // GetTerrain copies the fields back out by name.
      terrainList["Greek Coast"] = new TerrainData("GreekCoast_GrassMix", "GreekCoast_Water", "GreekCoast_Cliff", "GreekCoast_Forest", "Tree_Olive", "GrassBlades");

      // Coast pairs Deer, Wolf and Boar with suggested counts 3 and 2; Hills pairs Goat, Lion and
      // Bear with 2 and 1.
      animalList[TerrainPickerRegionType.Coast] = new AnimalCollective("Deer", "Wolf", "Boar", 3, 2);
      animalList[TerrainPickerRegionType.Hills] = new AnimalCollective("Goat", "Lion", "Bear", 2, 1);

      // The random index from 0 to Count − 1 is cast to the enum, so every value in that range has
      // to be a key in animalList, or the lookup on the next line throws.
      region = (TerrainPickerRegionType)RandomMap.RandInt(0, animalList.Count - 1);
      AnimalCollective animals = animalList[region];
      huntableType = animals.huntableType;
      predatorType = animals.predatorType;
      dangerousType = animals.dangerousType;
      suggestedPredatorNum = animals.suggestedPredatorNum;
      suggestedDangerousTypeNum = animals.suggestedDangerousTypeNum;
   }

   void GetTerrain(string name)
   {
      // The Dictionary indexer throws KeyNotFoundException if the name was never added in
      // UtilsGT_PreInit.
      TerrainData terrain = terrainList[name];
      baseMix = terrain.baseMix;
      waterType = terrain.waterType;
      cliffType = terrain.cliffType;
      forestType = terrain.forestType;
      stragglerTreeType = terrain.stragglerTreeType;
      grassBladesType = terrain.grassBladesType;
   }

   // Sets the nugget stats for the player's tier, from the playerLevel variable.
   void UtilsGT_Init()
   {
      // If the variable is absent, the default is _gtStartingPlayerLevel.
      int playerLevel = RandomMap.VariableGet("playerLevel", _gtStartingPlayerLevel);
      playerLevel = Math.Clamp(playerLevel, _gtStartingPlayerLevel, _gtMaxPlayerLevel);
      // After clamping to 20..40, each 5 levels is one tier: level 20 gives 0, 34 gives 2, and 40
      // gives 4. That last value is the final index of the 5-entry nugget arrays.
      int tier = (playerLevel - _gtStartingPlayerLevel) / _gtLevelsPerTier;

      // The three ModifyProtoUnit effects that follow are issued right after the trigger named
      // _gtPlayerTier is created.
      RandomMap.CreateTrigger(_gtPlayerTier);
      RandomMap.TriggerEffect_ModifyProtoUnit("Nugget", "Hitpoints", _gtNuggetHp[tier]);
      RandomMap.TriggerEffect_ModifyProtoUnit("Nugget", "MeleeDPS", _gtNuggetMeleeDps[tier]);
      RandomMap.TriggerEffect_ModifyProtoUnit("Nugget", "RangedDPS", _gtNuggetRangedDps[tier]);
   }

   /// <summary>
   /// Places 4, 8 or 16 nuggets for Small, Standard or Large (8 for any other value) around the map
   /// centre. They keep 40 from players and from each other, 20 from quest targets and 10 from
   /// cliffs. bWarnFailure decides whether failed placements warn; Main passes false.
   /// </summary>
   void GenerateNuggets(string mapSize, Class playerClass, Class questTargetsClass, Class cliffClass, bool bWarnFailure)
   {
      int numNuggets = 8;
      if (string.Compare(mapSize, "Small", true) == 0) {
         numNuggets = 4;
      }
      if (string.Compare(mapSize, "Large", true) == 0) {
         numNuggets = 16;
      }

      ObjectDef nugget = new ObjectDef("Nugget");
      nugget.AddItem("Nugget", 1, 0.0f);
      nugget.SetMinDistance(0.0f);
      nugget.SetMaxDistance(RandomMap.XFractionToMeters(0.50f));
      nugget.AddConstraint(new ClassDistanceConstraint("nugget vs player", playerClass, 40.0f));
      nugget.AddConstraint(new ClassDistanceConstraint("nugget vs quest targets", questTargetsClass, 20.0f));
      nugget.AddConstraint(new ClassDistanceConstraint("nugget vs cliff", cliffClass, 10.0f));
      nugget.AddConstraint(new TypeDistanceConstraint("nugget vs nugget", "Nugget", 40.0f));
      nugget.SetWarnFailure(bWarnFailure);
      nugget.PlaceAtLoc(0, 0.5f, 0.5f, numNuggets);
   }

   /// <summary>
   /// Enum values are 0 and 1 in declaration order, which is what the random cast in
   /// UtilsGT_PreInit depends on.
   /// </summary>
   public enum TerrainPickerRegionType { Coast, Hills }

   /// <summary>
   /// Holds the six terrain and object type names for one terrain set; GetTerrain copies them into
   /// the matching RMScript fields.
   /// </summary>
   public class TerrainData
   {
      public string baseMix, waterType, cliffType, forestType, stragglerTreeType, grassBladesType;

      public TerrainData(string baseMix, string waterType, string cliffType, string forestType, string stragglerTreeType, string grassBladesType)
      {
         this.baseMix = baseMix;
         this.waterType = waterType;
         this.cliffType = cliffType;
         this.forestType = forestType;
         this.stragglerTreeType = stragglerTreeType;
         this.grassBladesType = grassBladesType;
      }
   }

   /// <summary>
   /// Groups the three animal type names of a region with the suggested predator and dangerous
   /// group sizes.
   /// </summary>
   public class AnimalCollective
   {
      public string huntableType, predatorType, dangerousType;
      public int suggestedPredatorNum, suggestedDangerousTypeNum;

      public AnimalCollective(string huntableType, string predatorType, string dangerousType, int suggestedPredatorNum, int suggestedDangerousTypeNum)
      {
         this.huntableType = huntableType;
         this.predatorType = predatorType;
         this.dangerousType = dangerousType;
         this.suggestedPredatorNum = suggestedPredatorNum;
         this.suggestedDangerousTypeNum = suggestedDangerousTypeNum;
      }
   }

   // An area of the region holding one herd of huntables; callers add constraints to MainArea
   // before Place.
   public class GenericHuntingArea
   {
      // Tiles of hunting ground a head of the herd.
      const int tilesPerAnimal = 20;

      /// <summary>
      /// Public so callers can add constraints before Place builds it.
      /// </summary>
      public Area MainArea;
      string huntableType;
      int herdSize;

      public GenericHuntingArea(TerrainPickerRegionType region, string huntableType, int herdSize)
      {
         this.huntableType = huntableType;
         this.herdSize = herdSize;
         // Every hunting area is named after the region, so all of them share one name, such as
         // "Coast".
         MainArea = new Area(region.ToString());
         // The area grows with the herd: 20 tiles per animal, so a herd of 7 gets 140 tiles.
         float size = RandomMap.AreaTilesToFraction(herdSize * tilesPerAnimal);
         MainArea.SetSize(size, size);
      }

      public void Place()
      {
         // The Build result is not checked; the herd is then placed as one group of herdSize
         // animals, 4 apart, inside MainArea.
         MainArea.Build();
         ObjectDef herd = new ObjectDef("herd");
         herd.AddItem(huntableType, herdSize, 4.0f);
         herd.PlaceInArea(0, MainArea, 1);
      }
   }


/// <summary>
/// Set by GetTerrain and read by Main.
/// </summary>
string baseMix, waterType, cliffType, forestType, stragglerTreeType, grassBladesType;
/// <summary>
/// Set by UtilsGT_PreInit from the chosen region's AnimalCollective.
/// </summary>
string huntableType, predatorType, dangerousType;
int suggestedPredatorNum, suggestedDangerousTypeNum;
TerrainPickerRegionType region;

/// <summary>
/// Keyed by the terrain name that GetTerrain is called with.
/// </summary>
public Dictionary<string, TerrainData> terrainList = new Dictionary<string, TerrainData>();
// Tuple/ grouping to simplify setup of animals in a randomized situation
public Dictionary<TerrainPickerRegionType, AnimalCollective> animalList = new Dictionary<TerrainPickerRegionType, AnimalCollective>();

Class playerGroupingClass = new Class("player Grouping");

// ************************************** Ages Popup Text *******************************************
string m_PopupTextResourceBonus = "{61954}"; // +20 Resources (50% for traded Civs)

// ********************************** Town Center Tasking *******************************************
int m_CurrentCTTriggerIndex = 1001;
int m_CurrentCHTriggerIndex = 1001;


int m_TechStatusActive = 2;
int m_TechStatusObtainable = 1;

// Techs that set civ-specific type defaults.
int[] m_TechData_Start = {
74, // Bow Saw
113, // Girdle Quern
780, // Celadon Wine
833, // Kesh
1916, // EnableFates
1420, // Mayan Tablet Horse
1576, // Polynesian Domestication
2364 // Slavic Wicker Shields
};

/// <summary>
/// Eight rows, the same count as the m_TechData_Start entries, each with three columns.
/// </summary>
int[,] m_TechData_Age =
{
{   0,    1,   2},
{ 110,  111, 112},
{ 773,  774, 775},
{ 830,  831, 832},
{1917, 1918,1919},
{1483, 1418,1419},
{1573, 1574,1575},
{2365, 2366,2367}
};

/// <summary>
/// Same 8 × 3 shape as m_TechData_Age; the second and fourth rows match that table.
/// </summary>
int[,] m_TechData_ChampionAge =
{
{   0, 1498, 1179},
{ 110,  111,  112},
{1777, 1499, 1181},
{1757, 1500, 1180},
{1917, 1992, 1993},
{1483, 1501, 1505},
{1744, 1646, 1648},
{2365, 2467, 2468}
};

/// <summary>
/// Same 8 × 3 shape; only the second and sixth rows hold values other than −1.
/// </summary>
int[,] m_TechData_DummyAge =
{
{  -1,   -1,   -1},
{ 442,  443,  444},
{  -1,   -1,   -1},
{  -1,   -1,   -1},
{  -1,   -1,   -1},
{1484,   -1,   -1},
{  -1,   -1,   -1},
{  -1,   -1,   -1}
};

// *************************************** GT Details ********************************************

readonly string _gtPlayerTier = "GT_PlayerTier";

int _gtCurrentTrackingIndex = 1001;

/// <summary>
/// Five entries per array, one per tier: (40 − 20) / 5 + 1 = 5 tiers from the limits below.
/// </summary>
readonly float[] _gtNuggetHp = new float[] { 150f, 180f, 225f, 450f, 700f };
readonly float[] _gtNuggetMeleeDps = new float[] { 0.18f, 0.18f, 0.27f, 0.55f, 0.70f };
readonly float[] _gtNuggetRangedDps = new float[] { 0.15f, 0.15f, 0.27f, 0.55f, 0.70f };
/// <summary>
/// These three values bound and divide playerLevel in UtilsGT_Init; changing them without resizing
/// the nugget arrays can push the tier index outside them.
/// </summary>
readonly int _gtStartingPlayerLevel = 20;
readonly int _gtLevelsPerTier = 5;
readonly int _gtMaxPlayerLevel = 40;

// "camp", "group", ForceComplete ensures that the tests to determine if time to attack
// or conditions are met to attack should be unique per strategy instance.
int m_CurrentCampIndex = 1001;
int m_CurrentForceCompleteIndex = 1;
int m_CurrentObjectIndex = 1;
int m_CurrentAreaIndex = 1;
int m_MaxPopAllowed = 180;
}
