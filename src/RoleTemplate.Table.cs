/*
 * Builds the static RoleTemplate table on the first Dic() call, adding four roles keyed "1001" to
 * "1004", each with an icon name and a prefab path under Entities/Character/Prefab. Later calls
 * return the same table without rebuilding.
 */
using System.Collections.Generic;

public partial class RoleTemplate
{
    static public Dictionary<string, RoleTemplate> Dic()
    {
        if (msIsInit == false)
        {
            msIsInit = true;
            RoleTemplate tem = null;
            tem = new RoleTemplate();
            // Keys are single segments, so Tem(1001) finds this entry: the int's ToString gives
            // "1001".
            tem.key = "1001";
            tem.Icon = "PonyIcon_01";
            tem.PrefabPathName = "Entities/Character/Prefab/princess_01";
            // All four roles share LockType "GetAll", IsLocked false, CanGetFree false and Costed
            // 0.
            tem.LockType = "GetAll";
            tem.IsLocked = false;
            tem.CanGetFree = false;
            tem.Costed = 0;
            // Dictionary.Add throws on a duplicate key, so a new role needs a key not used above.
            msData.Add(tem.key, tem);

            tem = new RoleTemplate();
            tem.key = "1002";
            tem.Icon = "PonyIcon_02";
            tem.PrefabPathName = "Entities/Character/Prefab/princess_02";
            tem.LockType = "GetAll";
            tem.IsLocked = false;
            tem.CanGetFree = false;
            tem.Costed = 0;
            msData.Add(tem.key, tem);

            tem = new RoleTemplate();
            tem.key = "1003";
            tem.Icon = "PonyIcon_03";
            tem.PrefabPathName = "Entities/Character/Prefab/princess_03";
            tem.LockType = "GetAll";
            tem.IsLocked = false;
            tem.CanGetFree = false;
            tem.Costed = 0;
            msData.Add(tem.key, tem);

            tem = new RoleTemplate();
            tem.key = "1004";
            tem.Icon = "PonyIcon_04";
            tem.PrefabPathName = "Entities/Character/Prefab/princess_04";
            tem.LockType = "GetAll";
            tem.IsLocked = false;
            tem.CanGetFree = false;
            tem.Costed = 0;
            msData.Add(tem.key, tem);

        }
        return msData;
    }
}
