/*
 * Reads a level's tile layer from an XML file under "levels/", splits its comma-separated tile
 * numbers, and turns each nonzero tile into a block on a grid. CheckLevelXml drives this: it
 * fetches the text with GetLevelDigits, then maps each tile through the kind and color helpers,
 * and it also resets BlocksSage.howMuch to zero.
 */
using UnityEngine;
using System;

public class BlocksLevelXmlReader {

		public BlocksLevelXmlReader(){
		
		}
	
		public static string GetLevelDigits(string levelFileName){
			XMLNode n = XmlWmTool.GetXmlNode("levels/" + levelFileName);
			XMLNode map = n.GetNode ("map>0>layer>0>data>0");
			
			return map.GetValue("_text");
		}

		private static Block.Kind TileValueToKind(string v){
			int iv = int.Parse(v);
			
			// Tiles cycle through three kinds, so 7 gives h1 and 8 gives h2; a negative remainder
			// falls through to h1.
			if ((iv%3)==1)return Block.Kind.h1;
			if ((iv%3)==2)return Block.Kind.h2;
			if ((iv%3)==0)return Block.Kind.h3;

			return Block.Kind.h1;
		}

		private static Block.BlockColor TileValueToColor(string fileName, string v){
			int                               iv = int.Parse(v);
			
			// Names starting with "1" use a five-color table where 10 is red; elsewhere 10 is
			// brown. Values above 15 fall through to the longer table.
			if (fileName.StartsWith ("1")){
				if (iv<=3)return Block.BlockColor.black;
				if (iv<=6)return Block.BlockColor.blue;
				if (iv<=9)return Block.BlockColor.green;
				if (iv<=12)return Block.BlockColor.red;
				if (iv<=15)return Block.BlockColor.yellow;
			}
				
			if (iv<=3)return Block.BlockColor.black;
			if (iv<=6)return Block.BlockColor.blue;
			if (iv<=9)return Block.BlockColor.blueSky;
			if (iv<=12)return Block.BlockColor.brown;
			if (iv<=15)return Block.BlockColor.brownLight;
			if (iv<=18)return Block.BlockColor.green;
			if (iv<=21)return Block.BlockColor.greenLight;
			if (iv<=24)return Block.BlockColor.orange;
			if (iv<=27)return Block.BlockColor.pink;
			if (iv<=30)return Block.BlockColor.red;
			if (iv<=33)return Block.BlockColor.violet;
			if (iv<=36)return Block.BlockColor.yellow;
			
			
			return Block.BlockColor.black;
		}

		
		public static LevelMetadata CheckLevelXml (string fileName){
			LevelMetadata ld = new LevelMetadata();
	
			
			string digits = GetLevelDigits(fileName);

			string[] parts = digits.Split(',');

			// Columns run from -9 to 9, so each row holds 19 tiles, and rows count down from 15.
			int row = 15;
			int column = -9;
			BlocksSage.howMuch = 0;

			foreach(string part in parts) {
				string tn = part.Trim();

				// A "0" tile adds no block but still advances the column.
				if (!"0".Equals (tn)){
					Block.BlockColor bc = TileValueToColor(fileName, tn);
					Block.Kind bk = TileValueToKind(tn);

					ld.metablocks.Add(MetaBlock.Get(column, row, bk, bc));
				}
				
				
				column++;
				
				if (column>9){
					column = -9;
					row--;
				}
			}


			return ld;
		}
}
