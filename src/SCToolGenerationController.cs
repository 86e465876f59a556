/*
 * Decides when a tool item is granted by counting down a per-user counter and, when it reaches
 * zero, picking a key by weighted random choice. checkAndGenerateTool decrements the stored count.
 * When the count hits zero, or was already zero or below, the method resets it from the user's
 * level, the game constants and a random offset. The draw first picks a category from the
 * constants' probability map. "tool_items" leads to an obstacle key weighted by the farm's rocks
 * and cacti, while "expansion_items" and "upgrade_items" draw again from their own maps. An empty
 * string means nothing was generated.
 */
using UnityEngine;

public class SCToolGenerationController : ELObject
{
    public SCToolGenerationController()
    {
    }

    public string checkAndGenerateTool()
    {
        SCUser user = SCGameState.sharedGameState(true).getUser();

        int countDown = user.getToolGenerationCount();
        // A count at or below zero is only reset; no tool is generated on this call.
        if (countDown <= 0) {
            setNewToolGenerationCount();
            return string.Empty;
        }
        // E.g. a stored 3 becomes 2, which is saved and returns empty; a stored 1 becomes 0 and
        // goes on to the draw.
        countDown = countDown - 1;
        if (countDown > 0) {
            user.updateToolGenerationCount(countDown);
            return string.Empty;
        }


        string key = string.Empty;
        ELMap probabilityMap = SCGameConstants.sharedGameConstants(true).getTGProbabilityMap();
        string randomKey = getRandomKeyFromProbablityMap(probabilityMap);

        // An empty category still reaches the reset below and returns empty.
        if (randomKey != string.Empty) {
            if (isObstacleToolKey(randomKey)) {
                key = generateObstacleTool();
            }
            else {
                ELMap pennyEarningMap = null;
                if (isExpansionToolKey(randomKey)) {
                    pennyEarningMap = SCGameConstants.sharedGameConstants(true).getTGExpansionProbabilityMap();
                }
                else if (isUpgradeStorageToolKey(randomKey)) {
                    pennyEarningMap = SCGameConstants.sharedGameConstants(true).getTGUpgradeProbabilityMap();
                }

                // A category key other than the three known ones resets the counter and returns
                // empty.
                if (pennyEarningMap == null) {
                    setNewToolGenerationCount();
                    return string.Empty;
                }

                key = generateUpgradeOrExpansionTool(pennyEarningMap);
            }
        }

        setNewToolGenerationCount();
        return key;
    }

    private string generateObstacleTool()
    {
        SCFarmManager farmMgr = SCGameState.sharedGameState(true).getFarmManager();
        SCFarm farm = farmMgr.getCurrentFarm();
        int cactusCount = farm.getCactiCount();
        int rockCount = farm.getRocksCount();
        int rockSoldCont = SCCentralStorageWrapper.sharedStorageWrapper(true).getCountForKey("3_5_1");
        int cactusSoldCount = SCCentralStorageWrapper.sharedStorageWrapper(true).getCountForKey("3_5_2");
        int deadTreesCount = farm.getDeadTreesCount();

        // Each weight is clamped to at least 1, so both keys stay possible and the total is never
        // zero.
        int rockDiff = rockCount - rockSoldCont;
        if (rockDiff < 1) {
            rockDiff = 1;
        }

        // E.g. 2 cacti, 0 stored under "3_5_2" and 1 dead tree give 3; with 4 rocks and 1 stored
        // under "3_5_1" (weight 3), each key gets 50.
        int cactusDiff = cactusCount - cactusSoldCount + deadTreesCount;

        if (cactusDiff < 1) {
            cactusDiff = 1;
        }

        // Float total, so the divisions below are not integer divisions.
        float totalCount = rockDiff + cactusDiff;

        float percentRock = rockDiff / totalCount;
        float percentCactus = cactusDiff / totalCount;

        ELMap map = new ELMap();
        // The two weights are percentages that sum to 100.
        map.setKeyValue("3_5_2", new ELDouble(percentCactus * 100f));
        map.setKeyValue("3_5_1", new ELDouble(percentRock * 100f));


        string key = getRandomKeyFromProbablityMap(map);

        return key;
    }

    private string generateUpgradeOrExpansionTool(ELMap tableMap)
    {
        string key = getRandomKeyFromProbablityMap(tableMap);
        return key;
    }

    private string getRandomKeyFromProbablityMap(ELMap map)
    {
        if (null == map) {
            return string.Empty;
        }

        double totalProbality = 0;
        ELArray keysArray = map.getAllKeysN();
        if (null == keysArray) {
            return string.Empty;
        }

        // Sums the weights of all non-empty keys; missing values count as 0.
        for (int i = 0, j = keysArray.count(); i < j; i++) {
            string key = keysArray.getStringValueAtIndex(i, string.Empty);
            if (key != string.Empty) {
                totalProbality += map.getDoubleValueForKey(key, 0d);
            }
        }

        string randomKey = string.Empty;
        randomKey = SCUtil.getByProbability(map, totalProbality, false);
        return randomKey;
    }

    private bool isObstacleToolKey(string key)
    {
        return key == "tool_items";
    }

    private bool isExpansionToolKey(string key)
    {
        return key == "expansion_items";
    }

    private bool isUpgradeStorageToolKey(string key)
    {
        return key == "upgrade_items";
    }

    private void setNewToolGenerationCount()
    {
        SCUser user = SCGameState.sharedGameState(true).getUser();
        SCGameConstants gameConstants = SCGameConstants.sharedGameConstants(true);
        int newCountDown = user.getLevel() * gameConstants.getTGLevelMultiplier();
        // Unity's integer Random.Range excludes the upper bound, e.g. level 10, multiplier 2, sub
        // count 5 and range 4 give 25 to 28.
        int zRandom = Random.Range(0, gameConstants.getTGZRange());
        newCountDown = gameConstants.getTGSubCount() + zRandom + newCountDown;
        user.updateToolGenerationCount(newCountDown);
    }
}
