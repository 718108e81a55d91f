/*
 * Board of CandyCrushCell rows built on the shared generic grid type.
 */
using EduUtils.GameUtil;

public class CandyCrushGrid : GridRepGenereic<CandyCrushCell, CandyCrushCellArray>
{
}
