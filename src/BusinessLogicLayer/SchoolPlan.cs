/*
 * SchoolPlan adds nothing of its own and inherits all data access from SchoolPlanBase.
 */
using Safe.Class.DataAccessLayer ;

namespace Safe.Class.BusinessLogicLayer
{
    /// <summary>
    /// SchoolPlan class
    /// </summary>
    public class SchoolPlan : SchoolPlanBase
    {
        public SchoolPlan()
        {
        }
    }
}
