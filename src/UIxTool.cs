/*
 * Zero-pads an int to a fixed number of digits; a value too wide for that width is shown as all
 * nines.
 */
using UnityEngine;

public class UIxTool{
	
	public static string ToString(int nb,int figure){
		char[] resc = new char[figure];
		string source = nb.ToString();
		if(source.Length <= figure){
			for(int i=0;i<figure;i++){
				resc[i] = '0';
			}
			// For example, ToString(42, 4) gives 0042, and ToString(12345, 4) gives 9999.
			for(int i=0,count = source.Length;i<count;i++){
				resc[figure - 1 - i] = source[count - 1 - i];
			}
		}else{
			for(int i=0;i<figure;i++){
				resc[i] = '9';
			}
		}
		return new string(resc);
	}
}
