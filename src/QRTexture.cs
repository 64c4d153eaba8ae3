/*
 * Shows the string in url as a QR code on the textureCode widget. Update creates the target
 * texture once, then on every frame while url is non-null encodes it with ZXing's BarcodeWriter
 * and uploads the pixels.
 */
using UnityEngine;
using ZXing;
using ZXing.QrCode;
public class QRTexture : MonoBehaviour
{
    public Texture2D encoded;
    public string url;
    public UITexture textureCode;

    public int QR_Width = 100, QR_Height = 100;

    private static Color32[] Encode(string textForEncoding, int width, int height)
    {
        var writer = new BarcodeWriter
        {
            Format = BarcodeFormat.QR_CODE,
            Options = new QrCodeEncodingOptions
            {
                Height = height,
                Width = width
            }
        };
        return writer.Write(textForEncoding);
    }

    void Update()
    {
        // The texture is built only once, so later changes to QR_Width or QR_Height have no
        // effect.
        if (encoded == null)
            encoded = new Texture2D(QR_Width, QR_Height);
        if (url != null)
        {
            var convertColorToCode = url;
            // The texture's own size is passed so the pixel array matches what SetPixels32
            // expects.
            var color32 = Encode(convertColorToCode, encoded.width, encoded.height);
            encoded.SetPixels32(color32);
            encoded.Apply();
            textureCode.mainTexture = encoded;
        }
    }
  
}
