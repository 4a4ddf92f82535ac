/*
 * Serial port reader with no behaviour beyond the base PortReader.
 */
using Core.Localhost.Libraries.Utilities.Ports;

namespace Core.Localhost.Libraries.FabricInspectionMachine
{
    public class FIMReader : PortReader
    {
        public FIMReader() : base()
        {
        }
    }
}
