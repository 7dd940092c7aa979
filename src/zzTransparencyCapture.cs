/*
 * Captures the main camera's view with real transparency by rendering it twice, over solid black
 * and over solid white, and reading each render into a texture. For each pixel, the difference
 * between the two red values gives alpha, and dividing the black-pass color by alpha restores the
 * straight color. The rect variant restores the camera's clear settings afterwards; the file
 * variant writes the result as PNG and then destroys the texture.
 */
using UnityEngine;
using System.IO;

public class zzTransparencyCapture
{
	/// <summary>
	/// カメラのビューをRGBA形式のTexture2Dでキャプチャします
	/// </summary>
	public static Texture2D capture(Rect pRect)
	{
		Camera camera = Camera.main;

		Texture2D result;
		
		//カメラの描画設定を一時保存
		CameraClearFlags camera_clearFlags = camera.clearFlags;
		Color camera_backgroundColor = camera.backgroundColor;
		{
			//黒の背景の描画
			camera.clearFlags = CameraClearFlags.SolidColor;
			camera.backgroundColor = Color.black;
			camera.Render();
			Texture2D source0_texture = captureView(pRect);
			
			//白の背景の描画
			camera.backgroundColor = Color.white;
			camera.Render();
			Texture2D source1_texture = captureView(pRect);
			
			//結果の描画
			for(int x = 0; x < source1_texture.width; x++){
				for(int y = 0; y < source1_texture.height; y++){
					Color source0_color = source0_texture.GetPixel (x, y);
					Color source1_color = source1_texture.GetPixel (x, y);
					
					// Pixels equal to Color.clear in the black pass keep the value read in the
					// white pass.
					if(source0_color != Color.clear){
						source1_texture.SetPixel (x, y, getColor (source0_color, source1_color));
					}
				}
			}
			source1_texture.Apply ();
			
			result = source1_texture;
			
			// The white-pass texture becomes the result, so only the black-pass one is destroyed
			// here; the caller owns the returned texture.
			GameObject.DestroyImmediate (source0_texture);
		}
		
		//カメラの描画設定を復元
		camera.backgroundColor = camera_backgroundColor;
		camera.clearFlags = camera_clearFlags;

		return result;
	}
	
	/// <summary>
	/// カメラのビュー全体をRGBA形式のTexture2Dでキャプチャします
	/// </summary>
	public static Texture2D captureScreenshot()
	{
		return capture(new Rect(0, 0, Screen.width, Screen.height));
	}
	
	/// <summary>
	/// カメラのビュー全体をRGBA形式のTexture2Dでキャプチャしてpngファイルを生成します
	/// </summary>
	public static void captureScreenshot(string pFileName)
	{
		Texture2D texture = captureScreenshot();
		
		try{
			using(FileStream fs = new FileStream (pFileName, FileMode.Create)){
				BinaryWriter bw = new BinaryWriter(fs);
				bw.Write (texture.EncodeToPNG());
			}
		}finally{
			GameObject.DestroyImmediate (texture);
		}
	}
	
	private static Color getColor(Color pColorWhenBlack, Color pColorWhenWhite)
	{
		float alpha = getAlpha (pColorWhenBlack.r, pColorWhenWhite.r);
		
		// Dividing by alpha undoes the premultiply, so 0.3 / 0.5 gives red 0.6. Where only the
		// background shows, alpha is 0 and the pixel is clear.
		if(alpha == 0){
			return Color.clear;
		}
		return new Color (pColorWhenBlack.r / alpha, pColorWhenBlack.g / alpha, pColorWhenBlack.b / alpha, alpha);
	}
	
	private static float getAlpha(float pColorWhenZero, float pColorWhenOne)
	{
		// A pixel of opacity a reads a*c over black and a*c + (1 - a) over white. For example, red
		// values 0.3 and 0.8 give 1 + 0.3 - 0.8 = 0.5.
		return 1 + pColorWhenZero - pColorWhenOne;
	}
	
	private static Texture2D captureView(Rect pRect)
	{
		Texture2D texture = new Texture2D((int)pRect.width, (int)pRect.height, TextureFormat.ARGB32, false);
		
		texture.ReadPixels (pRect, 0, 0, false);
		
		return texture;
	}
}
