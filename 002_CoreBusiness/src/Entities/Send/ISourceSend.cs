/*
 * Source that supplies the list of items to send through GetData.
 */
using System.Collections.Generic;

namespace Core.Business.Entities.Send
{
    public interface ISourceSend<TSend>
    {
        List<TSend> GetData();
    }
}
