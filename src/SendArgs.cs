/*
 * Carries the selected items and recipient users passed to a send handler, storing both arrays as
 * given.
 */
using PELDEBEX.Client.Framework.Business;

namespace PELDEBEX.Library.SendItems
{
    public class SendArgs
    {
        public object[] Items;
        public UserItem[] Users;

        public SendArgs()
        {
        }

        public SendArgs(object[] items, UserItem[] users)
        {
            Items = items;
            Users = users;
        }
    }
}
