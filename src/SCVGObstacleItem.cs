/*
 * Holds an obstacle grid item with four extra columns, read in the order getQueryCols lists them.
 * The operations column becomes a single ObstacleOperation, the type becomes an sc_kObstacleType,
 * and the animatable flag becomes a bool. The polygon column becomes a list of SCPoint vertices.
 * Empty text columns leave their fields null.
 */
using System.Data;
using System;

public class SCVGObstacleItem : SCVGGridItem
{
    #region
    
    private sc_kObstacleType obstacle_type_;
    private ObstacleOperation operations_;
    private bool isAnimatable_;
    private ELArray polyPoints_;
    #endregion

    #region init
    
    public SCVGObstacleItem()
    {

    }

    public static new string getQueryCols()
    {
        // Four names, matching getQueryColCount and the read order in populate.
        return SCVGGridItem.getQueryCols() + ",operations,obstacle_type,is_animatable,poly_points";
    }

    public static new int getQueryColCount()
    {
        return SCVGGridItem.getQueryColCount() + 4;
    }

    public override void populate(ELSqliteDbManager aDbManager, IDataReader aRowResult, ELSqliteStatus pSqliteStatus, object aParentRef, object aCustomObj)
    {
        base.populate(aDbManager, aRowResult, pSqliteStatus, aParentRef, aCustomObj);

        int queryColCount = SCVGGridItem.getQueryColCount();

        // IsDBNull advances the index, so GetString reads queryColCount - 1. operations_ stays
        // null for a null or empty column.
        string operations = aRowResult.IsDBNull(queryColCount++) ? "" : aRowResult.GetString(queryColCount - 1);
        if(!string.IsNullOrEmpty(operations))
        {
            string[] operationsList = operations.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);
            // Only the first record is turned into an ObstacleOperation. Any further records are
            // ignored.
            operations_ = new ObstacleOperation(operationsList[0]);
        }

        this.obstacle_type_ = (sc_kObstacleType) getIntVal(aRowResult, queryColCount++, 0);

        // Any nonzero value counts as animatable, and null reads as 0, which gives false.
        this.isAnimatable_ = (getIntVal(aRowResult, queryColCount++, 0) == 0 ? false : true);

        string polyPoints = aRowResult.IsDBNull(queryColCount++) ? "" : aRowResult.GetString(queryColCount - 1);
        if (!string.IsNullOrEmpty(polyPoints))
        {
            polyPoints_ = new ELArray();
            string[] polyPointsList = polyPoints.Split(new char[] { VGConstants.VG_PARSE_RECORD_SAPERTOR }, StringSplitOptions.RemoveEmptyEntries);

            for (int polyPointIndx = 0; polyPointIndx < polyPointsList.Length; polyPointIndx++)
            {
                // Each record must hold an x and a y field. A record with fewer than two fields
                // throws.
                string[] points = polyPointsList[polyPointIndx].Split(new char[] { VGConstants.VG_PARSE_FIELD_SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);

                float x = VGUtil.getFloatField(points[0]);
                float y = VGUtil.getFloatField(points[1]);

                // Points are appended in record order, so the vertex order matches the stored
                // text.
                SCPoint curPoint = new SCPoint(x, y);
                polyPoints_.addValue(curPoint);
            }
        }
    }
    #endregion

    #region accessors
    
    public ObstacleOperation getOperations()
    {
        return operations_;
    }

    
    public sc_kObstacleType getObstacleType()
    {
        return this.obstacle_type_;
    }

    
    public bool getIsAnimatable()
    {
        return isAnimatable_;
    }

    
    public ELArray getPolyPoints()
    {
        return polyPoints_;
    }
    #endregion
}
