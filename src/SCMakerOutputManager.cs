/*
 * Tracks finished maker outputs as a map from maker id to an array of SCMakerOperationModel,
 * filled from server data sorted by order_id. Outputs added by client code are also registered
 * with the shared delta manager under the maker-output type. deleteOutput takes the oldest output
 * of a maker off both its array and the delta manager.
 */
using UnityEngine;

public class SCMakerOutputManager : ELObject
{
    ELMap outputsMap_;

    public SCMakerOutputManager()
    {
        outputsMap_ = new ELMap();
    }

    public bool loadArrayFromServer(ELArray outputArray)
    {
        // Sorting before the loop fixes each maker's array order, since addOutput only appends.
        outputArray = sortOutputs(outputArray);
        int count = outputArray.count();

        for(int i = 0; i < count; i++)
        {
            ELMap outputMap = (ELMap)outputArray.getValueAtIndex(i);
            SCMakerOperationModel outputModel = new SCMakerOperationModel();

            bool res = outputModel.populate(outputMap);
            if(!res)
            {
                // Stops at the first map that fails to populate; outputs added before it remain.
                return false;
            }
            // false keeps server-loaded outputs out of the delta manager.
            addOutput(outputModel, false);
        }

        return true;
    }

    public void addOutput(SCMakerOperationModel outputModel, bool changeDelta = true)
    {
        // A null model is ignored, so no array is created and nothing is sent.
        if(outputModel == null)
        {
            return;
        }
        // Add in arrray
        string makerId = outputModel.getMakerId();
        ELArray outputArray = (ELArray)outputsMap_.getValueForKey(makerId);

        if(outputArray == null)
        {
            outputArray = new ELArray();
            outputsMap_.setKeyValue(makerId, outputArray);
        }

        outputArray.addValue(outputModel);

        if(changeDelta)
        {
            SCDeltaManager.sharedDeltaManager(true).addObject(outputModel, sc_kObjectType.sc_kObjectTypeMakerOutput);
        }
    }

    public void deleteOutput(string makerId)
    {
        ELArray outputArray = getMakerOutputs(makerId);

        // Removes only the first output per call; repeated calls drain the array from the front.
        if(outputArray != null && outputArray.count() > 0)
        {
            SCMakerOperationModel output = (SCMakerOperationModel)outputArray.getValueAtIndex(0);

            SCDeltaManager.sharedDeltaManager(true).removeObject(output, sc_kObjectType.sc_kObjectTypeMakerOutput);

            outputArray.deleteValueAtIndex(0);
        }
    }

    /// <summary>
    /// Same in-place ascending bubble sort on order_id as the operation manager, with -1 for a
    /// missing key; it returns the array it was given.
    /// </summary>
    public ELArray sortOutputs(ELArray outputsArray)
    {
        int n = 0;
        bool swapped = true;
        int rows = outputsArray.count();
        while (swapped)
        {
            ++n;
            swapped = false;
            for (int i = 0; i < rows - n; ++i)
            {
                ELMap first = (ELMap)outputsArray.getValueAtIndex(i);
                int firstIndex = first.getIntValueForKey("order_id", -1);

                ELMap second = (ELMap)outputsArray.getValueAtIndex(i + 1);
                int secondIndex = second.getIntValueForKey("order_id", -1);

                if (firstIndex > secondIndex)
                {
                    outputsArray.replaceValueAtIndex(i, second);
                    outputsArray.replaceValueAtIndex(i + 1, first);
                    swapped = true;
                }
            }
        }

        return outputsArray;
    }

    public ELArray getMakerOutputs(string makerId)
    {
        return (ELArray)outputsMap_.getValueForKey(makerId);
    }

    /// <summary>
    /// Removes the maker's entire array; its entries are not removed from the delta manager here.
    /// </summary>
    public void deleteMakerOutputs(string makerId)
    {
        outputsMap_.deleteValueForKey(makerId);
    }

    /// <summary>
    /// Returns the live map, so changes by callers affect this manager.
    /// </summary>
    public ELMap getOutputMap()
    {
        return outputsMap_;
    }
}
