/*
 * Draws number with one texture per digit through OnGUI, starting at half the screen width and 5%
 * down, since Start overwrites offset; bitChars[d] must hold digit d.
 */
using UnityEngine;

public class ScBitNumber : MonoBehaviour
{
		public Texture[] bitChars = new Texture[0];// 图片集的引用   
		
		public float gap ;//数字图片之间的间隙 
		public float number; //要显示的数字
		public Rect offset;//屏幕相对位移
		
		private GUIStyle style;// GUI的样式
		private Vector2 bitSize;// 数字图片大小
		private Rect rect;// 数字的显示区域
			
		void Start ()
		{
				style = new GUIStyle ();
				bitSize = style.CalcSize (new GUIContent (bitChars [0]));
				offset.Set(0.5f,0.05f,1,1);
		}
	
		void Update ()
		{
	
		}

		void OnGUI ()
		{
				uint num = (uint)number;
				int len = num.ToString ().Length;// 数字的长度
				for (int i=0; i<len; i++) {


						// Takes digits from the left: 407 has length 3, so i = 0 gives 407/100 = 4
						// and leaves 7, then 0, then 7.
						uint n = num / (uint)Mathf.Pow (10f, len - 1 - i);// 取得显示的数字
						
						num %= (uint)Mathf.Pow (10f, len - 1 - i);
						
						rect.Set (i * (bitSize.x *offset.width + gap) + Screen.width * offset.x, Screen.height * offset.y, 
				                 bitSize.x *offset.width, bitSize.y*offset.height);// 重新设置显示区域
						GUI.Label (rect, bitChars [n], style);
				}
		}
	
}
