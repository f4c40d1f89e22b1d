/*
 * Converts images between System.Drawing Image or Bitmap objects, byte arrays and Base64 strings,
 * and shrinks Base64-encoded images. Encoding goes through a MemoryStream as PNG, except
 * BitmapToBase64String, which writes JPEG. Decoding builds the image from a MemoryStream over the
 * decoded bytes. CompressedImage chains Base64StringToBitmap, a scaled redraw and
 * BitmapToBase64String, and uses GetEncoderInfo to require that an encoder exists for the source
 * format.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace AlsaRen.Common
{
      public static class ImageHelper
      {
            /// <summary>  
            /// ImageתBase64  
            /// </summary>  
            /// <param name="image"></param>  
            /// <returns></returns>  
            public static string ImageToBase64(Image image)
            {
                  MemoryStream ms = new MemoryStream();
                  // Output is PNG whatever the source format. ToArray copies the whole buffer
                  // regardless of position, so no seek is needed before it.
                  image.Save(ms, ImageFormat.Png);
                  byte[] arr = ms.ToArray();
                  ms.Close();
                  return Convert.ToBase64String(arr);
            }
            /// <summary>
            /// Image转byte[]
            /// </summary>
            /// <param name="image"></param>
            /// <returns></returns>
            public static byte[] ImageToBytes(Image image)
            {
                  using (MemoryStream ms = new MemoryStream())
                  {
                        image.Save(ms, ImageFormat.Png);
                        // Save leaves the position at the end, so the stream is rewound before
                        // Length bytes are read back.
                        byte[] imgDatas = new byte[ms.Length];
                        //读取为字节流  
                        ms.Seek(0, SeekOrigin.Begin);
                        ms.Read(imgDatas, 0, imgDatas.Length);
                        return imgDatas;
                  }
            }
            /// <summary>  
            /// Base64转Image  
            /// </summary>  
            /// <param name="base64String"></param>  
            /// <returns></returns>  
            public static Image Base64ToImage(string base64String)
            {
                  byte[] arr = Convert.FromBase64String(base64String);
                  // The stream is left open, since a GDI+ image built from a stream needs that
                  // stream for its lifetime. Passing true to FromStream turns on embedded color
                  // management.
                  MemoryStream ms = new MemoryStream(arr, 0, arr.Length);
                  ms.Write(arr, 0, arr.Length);
                  return System.Drawing.Image.FromStream(ms, true);
            }



            public static System.Drawing.Image BytesToImage(this byte[] buffer)
            {
                  // The stream wraps the caller's buffer without copying and is not disposed,
                  // because the returned image still depends on it.
                  MemoryStream ms = new MemoryStream(buffer);
                  System.Drawing.Image image = System.Drawing.Image.FromStream(ms);
                  return image;
            }
            #region 将图片进行base64编码 和 解码
            /// <summary>
            /// 将base64编码 转为bitmap
            /// </summary>
            /// <param name="base64string"></param>
            /// <returns></returns>
            public static Bitmap GetImageFromBase64(string base64string)
            {
                  // The input is not cleaned up first, so it must be strict Base64, unlike
                  // Base64StringToBitmap.
                  MemoryStream mstream = new MemoryStream(Convert.FromBase64String(base64string));
                  Bitmap bmp = new Bitmap(mstream);
                  return bmp;
            }

            public static System.Drawing.Bitmap Base64StringToBitmap(string base64String)
            {
                  System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
                  try
                  {
                        // Repairs text damaged in URL transport by dropping % signs and commas and
                        // turning spaces back into +. It then pads with = to a multiple of 4: a
                        // length of 10 gives 10 % 4 = 2, so it is padded to 12 with "==".
                        String inputByte = base64String.Trim().Replace("%", "").Replace(",", "").Replace(" ", "+");
                        if ((inputByte.Length % 4) > 0)
                        {
                              inputByte = inputByte.PadRight(inputByte.Length + 4 - inputByte.Length % 4, '=');
                        }
                        memoryStream = new System.IO.MemoryStream(System.Convert.FromBase64String(inputByte));
                        return new System.Drawing.Bitmap((Stream)memoryStream);
                  }
                  catch (System.Exception ex)
                  {
                        throw ex;
                  }
                  finally
                  {
                        memoryStream.Close();
                  }
            }
            public static string BitmapToBase64String(System.Drawing.Bitmap bmp)
            {
                  System.IO.MemoryStream memoryStream = null;
                  try
                  {
                        memoryStream = new System.IO.MemoryStream();
                        // Always JPEG, so transparency in the source is lost.
                        bmp.Save((Stream)memoryStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                        byte[] arr = new byte[memoryStream.Length];
                        //设置当前流的位置为流的开始 
                        memoryStream.Position = 0;
                        memoryStream.Read(arr, 0, (int)memoryStream.Length);
                        return System.Convert.ToBase64String(arr);
                  }
                  catch (System.Exception ex)
                  {
                        throw ex;
                  }
                  finally
                  {
                        memoryStream.Close();
                  }
            }
            #endregion

            /// <summary> 
            /// 获取图片编码信息 
            /// </summary> 
            private static System.Drawing.Imaging.ImageCodecInfo GetEncoderInfo(System.Drawing.Imaging.ImageFormat format)
            {
                  // Runs a linear search of the installed GDI+ encoders, matching FormatID to the
                  // format's Guid, and returns null when no encoder handles that format.
                  System.Drawing.Imaging.ImageCodecInfo[] arrayICI = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
                  for (int i = 0; i < arrayICI.Length; i++)
                  {
                        if (arrayICI[i].FormatID == format.Guid)
                        {
                              return arrayICI[i];
                        }
                  }

                  return null;
            }



            /// <summary> 
            /// 根据旧的Base64编码 得到新的 压缩后Base64编码(C S 通用方法) 
            /// </summary> 
            /// <param name="base64Data">旧的Base64编码</param> 
            /// <param name="quality">压缩质量(0-100)</param> 
            /// <param name="multiple">宽高压缩比例(0-100)</param> 
            /// <param name="outputBase64Data">输出的新Base64编码</param> 
            /// <returns>bool 结果</returns> 
            public static bool CompressedImage(string base64Data, long quality, int multiple, out string outputBase64Data)
            {
                  // Output is preset to the input, so every false return leaves the caller holding
                  // the original data.
                  outputBase64Data = base64Data;

                  try
                  {
                        using (Bitmap oldBitmap = Base64StringToBitmap(base64Data))
                        {
                              // 获取图片编码信息 
                              System.Drawing.Imaging.ImageCodecInfo ImageCodecInfo = GetEncoderInfo(oldBitmap.RawFormat);
                              // Returns false when the source's raw format has no installed
                              // encoder.
                              if (ImageCodecInfo == null) return false;

                              //用于保存质量的一组编码。 
                              System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
                              System.Drawing.Imaging.EncoderParameters myEncoderParameters = new System.Drawing.Imaging.EncoderParameters(1);

                              //一对键和值，它存储传递给 GDI+ 编码器的属性。 
                              System.Drawing.Imaging.EncoderParameter myEncoderParameter = new System.Drawing.Imaging.EncoderParameter(myEncoder, quality);
                              myEncoderParameters.Param[0] = myEncoderParameter;

                              //获取宽高 
                              float oldWidth = oldBitmap.Width;
                              float oldHeight = oldBitmap.Height;

                              //创建 Bitmap 
                              Bitmap newBitmap = new Bitmap((int)(oldWidth / multiple), (int)(oldHeight / multiple)); //创建缩小图  
                              Graphics graphics = Graphics.FromImage(newBitmap);   //拷贝质量  
                              // Draws the whole source scaled into the smaller bitmap.
                              graphics.DrawImage(oldBitmap, 0f, 0f, oldWidth / multiple, oldHeight / multiple);   //进行缩小  
                              graphics.Dispose();

                              //赋值新图片 
                              outputBase64Data = BitmapToBase64String(newBitmap);
                              return true;
                        }

                  }
                  catch (Exception)
                  {
                        // Any failure returns false with the original data, including bad Base64
                        // or a zero-size target when multiple exceeds a dimension, since Bitmap
                        // rejects a width or height of 0.
                        return false;
                  }
            }
      }
}
