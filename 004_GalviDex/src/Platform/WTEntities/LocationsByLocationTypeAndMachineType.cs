/*
 * Two lists of SimplestLocation rows, each filtered by location type plus one machine value and
 * ordered by name. One filters on the MachineType column and the other on NCMachineNr. Both pass
 * the two filter values to the base class as ParentId and ParentId2. Each builds its query text
 * from those values.
 */
using System;
using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [ComVisible(false)]
    public class LocationsByLocationTypeAndMachineType : Foreign2XEntitiesList<SimplestLocation>
    {
        /// <summary>
        /// The LocationType enum is cast to int, and Convert.ToInt32 throws if machineType is
        /// outside the int range.
        /// </summary>
        public LocationsByLocationTypeAndMachineType(WTDataProvider wtdp, LocationType locType, long machineType) : base(wtdp, (int)locType, Convert.ToInt32(machineType)) { }

        protected override string GetQuery()
        {
            // A throwaway instance supplies the column list and table name for the query.
            SimplestLocation simplestLocation = new SimplestLocation();
            return String.Format("SELECT {0} FROM {1} WHERE LocationTypeId={2} AND MachineType = {3} ORDER BY Name;",
                                 simplestLocation.DBMeta.GetFieldsAsString(), simplestLocation.TableName, ParentId, ParentId2);
        }
    }

    [ComVisible(false)]
    public class LocationsByLocationTypeAndNCMachine : Foreign2XEntitiesList<SimplestLocation>
    {
        public LocationsByLocationTypeAndNCMachine(WTDataProvider wtdp, LocationType locType, int NCMachine) : base(wtdp, (int)locType, NCMachine) { }

        protected override string GetQuery()
        {
            SimplestLocation simplestLocation = new SimplestLocation();
            // Same query as the machine-type list, but the second filter is the NCMachineNr
            // column.
            return String.Format("SELECT {0} FROM {1} WHERE LocationTypeId={2} AND NCMachineNr = {3} ORDER BY Name;",
                                 simplestLocation.DBMeta.GetFieldsAsString(), simplestLocation.TableName, ParentId, ParentId2);
        }
    }
}
