/*
 * Finds users by name and checks passwords against PHash, an MD5 hash salted with the user's Nr
 * and lowercased Name. Because every hash is recomputed from the current Nr and Name, changing
 * either no longer matches the stored PHash.
 */
using System;
using System.Security.Cryptography;

using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("AppUsers", KeyName="AppUserId")]
    public class AppUser : AppUserBase
    {
        public AppUser()
            : base()
        {
        }

        public AppUser(WTDataProvider wtdp, int nr)
            : base(wtdp, nr)
        {
        }

        [DBFieldString()]
        public string PHash
        {
            get; set;
        }

        public static AppUser GetUserByName(WTDataProvider wtdp, string userName)
        {
            // Single quotes in the name are doubled so it stays inside the SQL literal, and a null
            // name is searched as an empty string.
            using (WTDataSet rd = wtdp.OpenDataset(@"SELECT AppUserId FROM AppUsers WHERE Name = '" + (userName ?? "").Replace("'", "''") + @"'"))
            {
                if (rd.IsEmpty())
                    return null;

                AppUser user = new AppUser(wtdp, rd.GetFieldValueAsInt("AppUserId"));
                user.FillData(true);

                return user;
            }
        }


        public static AppUserBase GetUserByNameAndWTVersion(WTDataProvider wtdp, string userName)
        {
            // Versions below 6.2 use the base-class lookup, while 6.2 and later use this class's
            // lookup, which fills the user with FillData(true).
            if (!(wtdp.Version >= new Version(6, 2)))
                return AppUserBase.GetUserByName(wtdp, userName);
            else
                return AppUser.GetUserByName(wtdp, userName);
        }



        public bool IsPasswordValid(string Password)
        {
            try
            {
                if (PHash == CreatePasswordHash(Password))
                    return true;

                // Matching the security code also returns true; a blank PHash is first set to the
                // empty-password hash, and the record is then saved with DBUpdate.
                if (Password == WTNT.Util.Hashing.GetDATOSSecurityCode())
                {
                    if (PHash.Trim() == "")
                        PHash = CreatePasswordHash("");

                    DBUpdate();
                    return true;
                }

                return false;
            }
            catch
            {
                // Any exception, such as a null PHash reaching Trim, yields false.
                return false;
            }
        }

        public string CreatePasswordHash(string Password)
        {
            return WTNT.Util.Hashing.ComputeMD5ForString("#" + Nr + "//PWD://" + Password + "//" + Name.ToLower());
        }

        public string CreateNoLoginHash()
        {
            return WTNT.Util.Hashing.ComputeMD5ForString("#" + Nr + "//NOLOGIN://LoginDisallowed//" + Name.ToLower());
        }

        public string NameWithSign
        {
            get
            {
                // The no-login hash is checked first; "* " marks a user whose password is empty.
                if (PHash == CreateNoLoginHash())
                    return "! " + Name;
                else if (PHash == CreatePasswordHash(""))
                    return "* " + Name;
                else
                    return Name;
            }
        }
    }
}
