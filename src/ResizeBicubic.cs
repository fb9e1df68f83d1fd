/*
 * Samples a texture's red channel at 72 by 72 points, weighting a 4 by 4 neighborhood with a cubic
 * kernel, keeps the inner 65 by 65, and adds noise to positive values, reduced where a city mask
 * is bright.
 */
using UnityEngine;

public class ResizeBicubic {

	public static float[,] Resize(Texture2D sourceData, float[] noiseData, Texture2D Cities, float pxstartx, float pxstarty) {
		float[,] resizedData = new float[65, 65];

		Color[] sourceColors = sourceData.GetPixels();

		int smallWidth = 72;
		int smallHeight = 72;

		int largeWidth = sourceData.width;
		int largeHeight = sourceData.height;

		double xFactor = (double)largeWidth / smallWidth;
		double yFactor = (double)largeHeight / smallHeight;

		double x, y, u, v, p, q;
		for(int i = 0; i < smallWidth; i++){
			// With a 144-pixel source xFactor is 2; i = 10 gives x = 19.5, so taps 18 to 21 are
			// weighted around u = 0.5 and clamped at the edges.
			x = i * xFactor-0.5f;
			for(int j = 0; j < smallHeight; j++){
				y = j * yFactor-0.5f;
				int w = (int)x, h = (int)y;
				u = x - w;
				v = y - h;
				double s = 0;
				for(int n=-1; n<3; n++){
					p = BiCubicKernel(v-n);
					int sourceY = h+n ;
					if (sourceY<0) sourceY = 0;
					if (sourceY>=largeHeight) sourceY = largeHeight - 1;
					for(int m=-1; m<3; m++){
						q = p*BiCubicKernel(m-u);
						int sourceX = w+m;
						if (sourceX<0) sourceX = 0;
						if (sourceX>= largeWidth) sourceX = largeWidth - 1;
						Color sample = sourceColors[ sourceX+sourceY*largeWidth];
						s += q*sample.r;
					}
				}  
				if (i>3 && i<69 && j>3 && j<69){
					if (s>0){
						float city = Cities.GetPixelBilinear((pxstartx + i*(float)xFactor)/512f,(pxstarty + j*(float)yFactor)/512f).r;
						// noiseData is read row-major at 65 wide; a city value of 1 leaves s
						// unchanged.
						s+=noiseData[(i-4)+(j-4)*65]*s *(1f - city);
					}
					resizedData[(j-4), (i-4)] = (float)s;
				}
			}
		}
		return resizedData;
	}
	
	public  static double BiCubicKernel(double x){
		if(x>2.0f) return 0;
		double a, b, c, d;
		double xm1 = x - 1.0f;
		double xp1 = x + 1.0f;
		double xp2 = x + 2.0f;
		
		a = (xp2 <= 0.0f)?(0.0f):(xp2 * xp2 * xp2); 
		b = (xp1 <= 0.0f)?(0.0f):(xp1 * xp1 * xp1); 
		c = (x <= 0.0f)?(0.0f):(x * x * x); 
		d = (xm1 <= 0.0f)?(0.0f):(xm1 * xm1 * xm1);
		// This is the cubic B-spline: 2/3 at 0 and 1/6 at ±1, so at u = 0 the weights sum to 1.
		return (0.16666666666666666666666 * (a - (4.0f * b) + (6.0f * c) - (4.0f * d))); 
	}

}
