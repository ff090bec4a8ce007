/*
 * Turns "#"-prefixed keys into Polish or English display text, chosen by the active sage's
 * language. It also fills "#featureN" text meshes from the sage's fullVersionItems list and hides
 * their parents when no item exists for that slot.
 */
using UnityEngine;
using System;

public class Localizator {

	/// <summary>
	/// Any value other than exactly "pl" falls through to English.
	/// </summary>
	public static String translate(String what){
		if(isPl()){
			return translatePl(what);
		}
		return translateEn(what);
	}

	private static String translatePl(String what){
		if("#fullVersion".Equals(what)){
			return "pełna wersja";
		}else if("#restorePurchases".Equals(what)){
			return "odzyskaj";
		}else if("#buyFullVersion".Equals(what)){
			return "kupuję";
		}else if("#best".Equals(what)){
			return "rekord";
		}else if("#last".Equals(what)){
			return "ostatnio";
		}else if("#paused".Equals(what)){
			return "pauza";
		}else if("#bestApp".Equals(what)){
			return "dobre apki";
		}
		// An unknown key comes back with ".pl" appended, so "#foo" shows as "#foo.pl".
		return what+".pl";
	}

	private static String translateEn(String what){
		if("#fullVersion".Equals(what)){
			return "full Version";
		}else if("#restorePurchases".Equals(what)){
			return "restore purchases";
		}else if("#buyFullVersion".Equals(what)){
			return "buy full version ";
		}else if("#best".Equals(what)){
			return "best";
		}else if("#bestApp".Equals(what)){
			return "best apps";
		}else if("#last".Equals(what)){
			return "last";
		}else if("#paused".Equals(what)){
			return "paused";
		}
		// An unknown key is returned unchanged.
		return what;
	}

	private static bool isPl(){
		return "pl".Equals(App.app.sage.language);
	}
	
	/// <summary>
	/// Text that does not start with "#" is left alone, so a mesh already holding a translation is
	/// skipped on a second call.
	/// </summary>
	public static void CheckTextMesh(TextMesh textMesh){
		if(!textMesh.text.StartsWith("#")){
			return;
		}
		String orgText=textMesh.text;
		// Slot N (0 to 4) is filled only when the list has more than N items. With 3 items,
		// "#feature0" to "#feature2" get items 0 to 2 and stay shown. "#feature3" and "#feature4"
		// keep their key text and their parent GameObject is deactivated. Every "#featureN" mesh
		// needs a parent transform.
		if("#feature0".Equals(orgText)){
			if(App.app.sage.fullVersionItems.Count>0){
				textMesh.text=App.app.sage.fullVersionItems[0];
			}
			textMesh.transform.parent.gameObject.SetActive(App.app.sage.fullVersionItems.Count>0);
		}else if("#feature1".Equals(orgText)){
			if(App.app.sage.fullVersionItems.Count>1){
				textMesh.text=App.app.sage.fullVersionItems[1];
			}
			textMesh.transform.parent.gameObject.SetActive(App.app.sage.fullVersionItems.Count>1);
		}else if("#feature2".Equals(orgText)){
			if(App.app.sage.fullVersionItems.Count>2){
				textMesh.text=App.app.sage.fullVersionItems[2];
			}
			textMesh.transform.parent.gameObject.SetActive(App.app.sage.fullVersionItems.Count>2);
		}else if("#feature3".Equals(orgText)){
			if(App.app.sage.fullVersionItems.Count>3){
				textMesh.text=App.app.sage.fullVersionItems[3];
			}
			textMesh.transform.parent.gameObject.SetActive(App.app.sage.fullVersionItems.Count>3);
		}else if("#feature4".Equals(orgText)){
			if(App.app.sage.fullVersionItems.Count>4){
				textMesh.text=App.app.sage.fullVersionItems[4];
			}
			textMesh.transform.parent.gameObject.SetActive(App.app.sage.fullVersionItems.Count>4);
		}else{
			textMesh.text=translate(textMesh.text);
		}
	}
	
}
