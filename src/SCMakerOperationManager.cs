/*
 * Keeps, for each maker id, a queue of production operations in operationsMap_. Server data enters
 * through loadArrayFromServer, which sorts the raw maps by order_id and appends each populated
 * model without recording a change. addSlotOperation, called with its default argument, also hands
 * the new model to the shared delta manager. deleteOperation removes the head of a maker's queue
 * and withdraws it from the delta manager, so index 0 is the operation treated as currently
 * running.
 */
using UnityEngine;


public class SCMakerOperationManager : ELObject
{
    /// <summary>
    /// Maps a maker id string to an ELArray of SCMakerOperationModel in the order they were added;
    /// a key exists only once the first operation for that maker has been added.
    /// </summary>
    ELMap operationsMap_;

    public SCMakerOperationManager()
    {
        operationsMap_ = new ELMap();
    }

    public bool loadArrayFromServer(ELArray operationsArray)
    {
        // Sorting first makes each per-maker array fill in order_id order, because
        // addSlotOperation only appends.
        operationsArray = sortOperations(operationsArray);
        int count = operationsArray.count();

        for(int i = 0; i < count; i++)
        {
            ELMap operationMap = (ELMap)operationsArray.getValueAtIndex(i);
            SCMakerOperationModel operation = new SCMakerOperationModel();

            bool res = operation.populate(operationMap);

            // A failed populate ends the load at once with false; operations added before it stay
            // in the map.
            if(!res)
            {
                return false;
            }
            // Passing false keeps server-loaded operations out of the delta manager, which only
            // receives changes made on the client.
            addSlotOperation(operation, false);
        }

        return true;
    }

    public void addSlotOperation(SCMakerOperationModel operation, bool changeDelta = true)
    {
        // Add in arrray
        string makerId = operation.getMakerId();
        ELArray operationsArray = (ELArray)operationsMap_.getValueForKey(makerId);

        // First operation for this maker: create and register its array so later adds and
        // getMakerOperations find it.
        if(operationsArray == null)
        {
            operationsArray = new ELArray();
            operationsMap_.setKeyValue(makerId, operationsArray);
        }

        operationsArray.addValue(operation);

        // Only client-made additions reach this block; the model is registered with SCDeltaManager
        // under the maker-operation type at its end.
        if(changeDelta)
        {
            // Change sent to server
            string makerClientId = makerId;
            string operationClientId = operation.getClientId();

            ELArray operations = getMakerOperations(makerId);
            long remainingSeconds = 0;
            for(int i=0; i < operations.count(); i++)
            {
                SCMakerOperationModel tempModel = (SCMakerOperationModel)operations.getValueAtIndex(i);
                SCVGOperationProduct product = (SCVGOperationProduct)VGObject.getObjectForKey(tempModel.getMetaId());
                if(i == 0)
                { // to get exact remaining seconds , if currentOperation already exists
                    ELArray makersArray  = SCGameState.sharedGameState(true).getFarmManager().getCurrentFarm().getMakersR();
                    for(int makerIndex = makersArray.count(), count = 0; count < makerIndex; count++)
                    {
                        SCMaker maker = (SCMaker)makersArray.getValueAtIndex(count);
                        if(maker.getClientId() == operation.getMakerId())
                        {
                            remainingSeconds += SCUtil.getRemainingTime((int)maker.getStartTime(), product.getProcessingTime()/tempModel.getBoostUpFactor());
                            break;
                        }
                    }
                }
                else
                {
                    remainingSeconds += product.getProcessingTime()/tempModel.getBoostUpFactor();
                }
            }

            SCVGOperationProduct operationproduct = (SCVGOperationProduct)VGObject.getObjectForKey(operation.getMetaId());
            long processTime = operationproduct.getProcessingTime() / operation.getBoostUpFactor();
            SCDeltaManager.sharedDeltaManager(true).addObject(operation, sc_kObjectType.sc_kObjectTypeMakerOperation);
        }
    }

    public void deleteOperation(string makerId)
    {
        ELArray operationsArray = getMakerOperations(makerId);

        // Null covers a maker that never had an operation, and an empty array means all were
        // already removed; both cases do nothing.
        if(operationsArray != null && operationsArray.count() > 0)
        {
            SCMakerOperationModel operation = (SCMakerOperationModel)operationsArray.getValueAtIndex(0);

            SCDeltaManager.sharedDeltaManager(true).removeObject(operation, sc_kObjectType.sc_kObjectTypeMakerOperation);

            // Removing index 0 moves the next queued operation to the front.
            operationsArray.deleteValueAtIndex(0);
        }
    }

    /// <summary>
    /// In-place ascending bubble sort on the order_id key; a map without the key counts as -1 and
    /// sorts first. Pass n leaves the largest remaining value at rows - n, and the loop ends after
    /// a pass with no swaps. Example: 3,1,2 becomes 1,3,2 then 1,2,3 on the first pass, and the
    /// second pass swaps nothing. Equal values are never swapped, so their order is kept; an empty
    /// or single-item array gets one pass that does nothing.
    /// </summary>
    ELArray sortOperations(ELArray operationsArray)
    {
        int n = 0;
        bool swapped = true;
        int rows = operationsArray.count();
        while (swapped)
        {
            ++n;
            swapped = false;
            for (int i = 0; i < rows - n; ++i)
            {
                ELMap first = (ELMap)operationsArray.getValueAtIndex(i);
                int firstIndex = first.getIntValueForKey("order_id", -1);

                ELMap second = (ELMap)operationsArray.getValueAtIndex(i + 1);
                int secondIndex = second.getIntValueForKey("order_id", -1);

                if (firstIndex > secondIndex)
                {
                    operationsArray.replaceValueAtIndex(i, second);
                    operationsArray.replaceValueAtIndex(i + 1, first);
                    swapped = true;
                }
            }
        }

        return operationsArray;
    }

    /// <summary>
    /// Drops the maker's whole array without calling the delta manager, unlike deleteOperation.
    /// </summary>
    void deleteMakerOperations(string makerId)
    {
        operationsMap_.deleteValueForKey(makerId);
    }

    public ELArray getMakerOperations(string makerId)
    {
        return (ELArray)operationsMap_.getValueForKey(makerId);
    }

    ELMap getOperationsMap()
    {
        return operationsMap_;
    }
}
