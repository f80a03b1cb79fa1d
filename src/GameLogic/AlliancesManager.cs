/*
 * Any two different owner ids count as enemies; only identical ids are not.
 */
namespace RTSEngine.GameLogic
{
    public class AlliancesManager
    {
        public static bool IsEnnemies(int pOwnerId1, int pOwnerId2)
        {
            return pOwnerId1 != pOwnerId2;
        }
    }
}
