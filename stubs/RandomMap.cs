// Stand-in for the game engine's random map API, which cannot be had here. It builds no terrain,
// places nothing and runs no trigger: each call that shapes the map or a trigger is recorded as one
// readable line in RandomMap.Log. It holds only the members the map script calls.
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Keeps all of its state in static fields that outlive each script run. VariableGet converts a
/// stored value, such as the host's strings, to the requested type with the invariant culture.
/// SetMapSize stores only the X length, and AreaTilesToFraction (2-meter tiles) and
/// XFractionToMeters read it, so it must be called first. Army and trigger ids count up from 1 and
/// nothing here resets them. Each trigger line is tagged with the trigger last created or switched
/// to.
/// </summary>
public enum ElevationType { ELEVATION_NONE, ELEVATION_MODIFY }

public class Class
{
    public static readonly Class All = new Class("all");

    public readonly string Name;

    public Class(string strName) { Name = strName; }
}

public class Constraint
{
    public void SetBufferDistance(float fDistance) { }
}

public class ClassDistanceConstraint : Constraint
{
    public ClassDistanceConstraint(string strName, Class classToAvoid, float fDistance) { }
}

public class TypeDistanceConstraint : Constraint
{
    public TypeDistanceConstraint(string strName, string strType, float fDistance) { }
}

public class TerrainDistanceConstraint : Constraint
{
    public TerrainDistanceConstraint(string strName, string strTerrain, bool bPassable, float fDistance) { }
}

public class TerrainMaxDistanceConstraint : Constraint
{
    public TerrainMaxDistanceConstraint(string strName, string strTerrain, bool bPassable, float fDistance) { }
}

public class CliffEdgeDistanceConstraint : Constraint
{
    public CliffEdgeDistanceConstraint(string strName, Area cliffArea, float fDistance) { }
}

public class Area
{
    public readonly string Name;
    string m_Size = "unset";
    string m_Location = "random";

    public Area(string strName) { Name = strName; }

    public void SetSize(float fMin, float fMax) { m_Size = RandomMap.Number(fMin) + "-" + RandomMap.Number(fMax); }
    public void SetLocation(float fX, float fZ) { m_Location = "(" + RandomMap.Number(fX) + ", " + RandomMap.Number(fZ) + ")"; }

    public bool Build()
    {
        RandomMap.Log.Add("Area " + Name + " size " + m_Size + " at " + m_Location);
        return true;
    }

    public void SetQuest(bool bQuest) { }
    public void SetCoherence(float fCoherence) { }
    public void AddToClass(Class areaClass) { }
    public void AddConstraint(Constraint constraint) { }
    public void SetWarnFailure(bool bWarn) { }
    public void SetWaterType(string strType) { }
    public void SetBaseHeight(float fHeight) { }
    public void SetObeyWorldCircleConstraint(bool bObey) { }
    public void AddInfluenceSegment(float fX1, float fZ1, float fX2, float fZ2) { }
    public void SetCliffType(string strType) { }
    public void SetCliffEdge(int nEdges, float fSize, float fVariance, float fSpacing, int nMapEdge) { }
    public void SetCliffHeight(int nHeight, float fTop, float fBottom, bool bRamps) { }
    public void SetMinBlobs(int nBlobs) { }
    public void SetMaxBlobs(int nBlobs) { }
    public void SetMinBlobDistance(float fDistance) { }
    public void SetMaxBlobDistance(float fDistance) { }
    public void SetSmoothDistance(int nDistance) { }
    public void SetElevationType(ElevationType type) { }
    public void SetElevationEdgeFalloffDist(float fDistance) { }
    public void SetElevationRelative(bool bRelative) { }
    public void SetHeightBlend(int nBlend) { }
    public void SetForestType(string strType) { }
    public void SetForestDensity(float fDensity) { }
    public void SetForestClumpiness(float fClumpiness) { }
    public void SetForestUnderbrush(float fUnderbrush) { }
}

public class ObjectDef
{
    readonly string m_Name;
    readonly List<string> m_Items = new List<string>();

    public ObjectDef(string strName) { m_Name = strName; }

    public void AddItem(string strType, int nCount, float fClusterDistance) { m_Items.Add(strType + " " + nCount); }

    public void PlaceAtLoc(int nPlayer, float fX, float fZ, int nCount)
    {
        Place(nPlayer, nCount, "at (" + RandomMap.Number(fX) + ", " + RandomMap.Number(fZ) + ")");
    }

    public void PlaceInArea(int nPlayer, Area area, int nCount) { Place(nPlayer, nCount, "in area " + area.Name); }

    void Place(int nPlayer, int nCount, string strWhere)
    {
        RandomMap.Log.Add("Place " + nCount + " " + m_Name + " [" + string.Join(", ", m_Items) + "] " + strWhere + " for player " + nPlayer);
    }

    public void SetMinDistance(float fDistance) { }
    public void SetMaxDistance(float fDistance) { }
    public void AddConstraint(Constraint constraint) { }
    public void SetWarnFailure(bool bWarn) { }
}

public abstract class RandomMap
{
    /// <summary>What the script asked the engine for, one line a call, in order.</summary>
    public static List<string> Log = new List<string>();

    // The scenario places one player, player 1, on team 0.
    const int PlacedPlayers = 1;
    const float TileMeters = 2.0f;

    static readonly Dictionary<string, object> s_Variables = new Dictionary<string, object>();
    static readonly Random s_Random = new Random();
    static int s_MapLength;
    static int s_LastArmyID;
    static int s_LastTriggerID;
    static int s_CurrentTriggerID;

    public abstract void Main();

    internal static string Number(float fValue) { return fValue.ToString("0.####", CultureInfo.InvariantCulture); }

    static void TriggerLog(string strLine) { Log.Add("Trigger " + s_CurrentTriggerID + ": " + strLine); }

    public static T VariableGet<T>(string strName, T defaultValue)
    {
        object value;
        if (!s_Variables.TryGetValue(strName, out value)) { return defaultValue; }
        return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
    }

    public static void VariableSet(string strName, object value) { s_Variables[strName] = value; }

    public static void SetStatusText(string strText, float fProgress) { Log.Add("Status " + (int)Math.Round(fProgress * 100) + "%"); }
    public static void Info(string strText) { Log.Add(strText); }

    public static void SetMapSize(int nX, int nZ) { s_MapLength = nX; }
    public static void SetMapElevationParameters(ElevationType type, float fFrequency, int nOctaves, float fPersistence, float fVariation) { }
    public static void InitializeAsLandWithMix(string strMix, float fHeight, float fVariation) { Log.Add("Land mix " + strMix); }
    public static void SetWorldCircleConstraint(bool bEnabled) { }
    public static void SetMapType(string strType) { }
    public static void SetPlacementTeam(int nTeam) { }
    public static void SetPlacementSection(float fFrom, float fTo) { }
    public static void PlacePlayersCircular(float fMinFraction, float fMaxFraction, float fAngleVariation) { }

    public static void CreatePlayerAreas(Class areaClass, int nTiles, bool bWarnFailure)
    {
        for (int i = 1; i <= PlacedPlayers; i++) { Log.Add("Area Player" + i + " of " + nTiles + " tiles in class " + areaClass.Name); }
    }

    public static void PlaceExternalObjects(Class objectClass, int nFailureCheck) { Log.Add("Quest targets placed in class " + objectClass.Name); }

    // The map is square; a tile is TileMeters on a side.
    public static float AreaTilesToFraction(int nTiles)
    {
        float TilesPerSide = s_MapLength / TileMeters;
        return nTiles / (TilesPerSide * TilesPerSide);
    }

    public static float XFractionToMeters(float fFraction) { return fFraction * s_MapLength; }

    public static int RandInt(int nMin, int nMax) { return s_Random.Next(nMin, nMax + 1); }
    public static float RandFloat(float fMin, float fMax) { return fMin + (float)s_Random.NextDouble() * (fMax - fMin); }

    public static int CreateArmy(int nPlayer, string strName)
    {
        s_LastArmyID++;
        Log.Add("Army " + s_LastArmyID + " " + strName + " of player " + nPlayer);
        return s_LastArmyID;
    }

    public static int CreateTrigger(string strName)
    {
        s_LastTriggerID++;
        s_CurrentTriggerID = s_LastTriggerID;
        Log.Add("Trigger " + s_CurrentTriggerID + " " + strName);
        return s_CurrentTriggerID;
    }

    public static void SwitchToTrigger(int nTriggerID) { s_CurrentTriggerID = nTriggerID; }
    public static void TriggerSetActive(bool bActive) { TriggerLog("active " + bActive); }
    public static void TriggerSetLoop(bool bLoop) { TriggerLog("loop " + bLoop); }

    public static void TriggerCondition_Timer(float fSeconds) { TriggerLog("condition Timer " + Number(fSeconds)); }
    public static void TriggerCondition_ArmyDead(int nArmyID) { TriggerLog("condition ArmyDead " + nArmyID); }
    public static void TriggerCondition_ArmyAt(int nArmyID, string strLoc) { TriggerLog("condition ArmyAt " + nArmyID + " " + strLoc); }
    public static void TriggerCondition_UnitCount(int nPlayer, string strUnitType, int nCount) { TriggerLog("condition UnitCount player " + nPlayer + " " + strUnitType + " " + nCount); }

    public static void TriggerEffect_ActivateTrigger(int nTriggerID) { TriggerLog("effect ActivateTrigger " + nTriggerID); }

    public static void TriggerEffect_ArmyDeploy(int nPlayer, int nArmyID, string strUnitType, int nCount, int nMaintainCount, string strLoc)
    {
        TriggerLog("effect ArmyDeploy player " + nPlayer + " army " + nArmyID + " " + strUnitType + " " + nCount + " maintain " + nMaintainCount + " at " + strLoc);
    }

    public static void TriggerEffect_ArmyMove(int nPlayer, int nArmyID, string strLoc, bool bAttackMove)
    {
        TriggerLog("effect ArmyMove player " + nPlayer + " army " + nArmyID + " to " + strLoc + " attack " + bAttackMove);
    }

    public static void TriggerEffect_ArmyPatrol(int nPlayer, int nArmyID, List<string> Route)
    {
        TriggerLog("effect ArmyPatrol player " + nPlayer + " army " + nArmyID + " route " + string.Join(", ", Route));
    }

    public static void TriggerEffect_ModifyProtoUnit(string strProtoUnit, string strField, float fValue)
    {
        TriggerLog("effect ModifyProtoUnit " + strProtoUnit + " " + strField + " " + Number(fValue));
    }

    public static void TriggerEffect_SetPopulationCap(int nCap) { TriggerLog("effect SetPopulationCap " + nCap); }
}
