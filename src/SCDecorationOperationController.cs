/*
 * Supplies a decoration's action map: each getOperationItems call stores, under "Inputs", a single
 * collect action with the value "basket", reusing returnable_ once it exists.
 */
using UnityEngine;


public class SCDecorationOperationController : ELObject
{

    ELMap returnable_;

    public SCDecorationOperationController()
    {
        returnable_ = null;
    }

    public ELMap getOperationItems()
    {

        populateOperations();
        return returnable_;
    }

    public void populateOperations()
    {
        if (returnable_ == null)
        {
            returnable_ = new ELMap();
        }

        ELMap inputs = new ELMap();
        inputs.setKeyValue(Constants.KEY_COLLECT_ACTION, new ELString("basket"));

        returnable_.setKeyValue("Inputs", inputs);
    }
}
