/*
 * Input holding the text read from a QR code; the value is required.
 */
using Core.Attributes;
using Core.Attributes.Validators;

namespace Core.Business.Entities
{    
    public class UserForLoginQRCode
    {
        [PropertyInfo(Name = "QR Code")]
        [ValidatorRequire]
        public string QRCode { get; set; }
    }
}
