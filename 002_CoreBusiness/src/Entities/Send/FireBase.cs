/*
 * Maps a push message row in [Send.FireBases] holding a token, a title and a body. The nested Db
 * class wraps a single stored-procedure call, sp_Send_FireBases_InsertFromNotifycations.
 */
using Core.DataBase.ADOProvider;
using Core.DataBase.ADOProvider.Attributes;
using static Core.Business.MainDb;

namespace Core.Business.Entities.Send
{
    [TableInfo(TableName = "[Send.FireBases]")]
    public class FireBase : Send<FireBase>
    {
        [FieldIdentity]
        public int FireBaseId { get; set; }

        [Field]
        public string TokenFireBase { get; set; }

        [Field]
        public string Title { get; set; }

        [Field]
        public string Body { get; set; }

        public class Db : Entity<Db>
        {
            public void InsertFromNotifycations(int notificationId, int afterNotLoginMobileNotReceiveNotify )
            {
                // Passes notificationId and then afterNotLoginMobileNotReceiveNotify, in that
                // order, and returns nothing.
                ExeStoreNoneQuery("sp_Send_FireBases_InsertFromNotifycations", notificationId, afterNotLoginMobileNotReceiveNotify);
            }
        }
    }
}
