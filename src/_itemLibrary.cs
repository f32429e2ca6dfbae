/*
 * Builds a fresh Item from inspector-filled template arrays, choosing the array by numeric id
 * range and adding random extras to xStats. The strength of these extras grows with the dungeon
 * depth, read from the map generator's offset2.z. Weapons, helms and armor (ids 1000 to 3999) get
 * a rarity from how high their base rolls land, extra attributes chosen by that rarity, and a
 * rebuilt xStats string. Artefacts and a few single ids get fixed-form bonuses appended instead.
 */
using UnityEngine;

public class _itemLibrary : MonoBehaviour {
	/// <summary>
	/// Each array is indexed by id minus the start of its range, except food, which starts at id 1:
	/// id 1 reads food[0] and id 1000 reads weapons[0].
	/// </summary>
	public Item[] food;
	public Item[] weapons;
	public Item[] helm;
	public Item[] armor;
	public Item[] artefact;
	public Item[] other;
	/// <summary>
	/// This is a field, so it keeps the template from the previous call until an id range
	/// overwrites it.
	/// </summary>
	Item selectedItem = null;
	float divrar = 0;
	public Item GetItem(int i){
		Item item = new Item();
		if(i<1000){
			selectedItem = food[i-1];
		}
		if(i>=1000 && i<2000){
			selectedItem = weapons[i-1000];
		}
		if(i>=2000 && i<3000){
			selectedItem = helm[i-2000];
		}
		if(i>=3000 && i<4000){
			selectedItem = armor[i-3000];
		}
		if(i>=4000 && i<5000){
			selectedItem = artefact[i-4000];
		}
		if(i>=6000 && i<7000){
			selectedItem = other[i-6000];
		}
		item.name = selectedItem.name;
		item.description = selectedItem.description;
		item.stats = selectedItem.stats;
		item.xStats = selectedItem.xStats;
		item.texture = selectedItem.texture;
		item.inv_texture = selectedItem.inv_texture;
		map_generator mapGen = (map_generator)GameObject.Find("_mapGenerator").GetComponent(typeof(map_generator));
		float mapPower = mapGen.offset2.z;
		// Replaces the xStats copied from the template. The per-id cases below append to this
		// base.
		item.xStats = "r,1";
		switch(i){
			case 6011: item.xStats+=",cnt,1"; break;
			// Scales with depth: at mapPower 10, 1.05^10 is about 1.63, so 50 gives 81 hp.
			case 2: item.xStats+=",hp,"+(int)(50*Mathf.Pow(1.05f,mapPower)); break;
			case 3: item.xStats+=",hp,"+(int)(20*Mathf.Pow(1.05f,mapPower)); break;
			case 7: item.xStats+=",hp,"+(int)(100*Mathf.Pow(1.05f,mapPower)); break;
			case 8: item.xStats+=",pdef,"+Random.Range(4,15); break;
			case 9: item.xStats+=",str,"+Random.Range(4,15); break;
			case 10: item.xStats+=",vit,"+Random.Range(4,15); break;
			case 11: item.xStats+=",dex,"+Random.Range(4,15); break;
			case 6012: item.xStats+=",pow,"+Random.Range(5,35); break;
		}
		if((i>=1000 && i<4000)){
				// Truncation keeps depthFactor at 1 through mapPower 7 (1.1^7 is about 1.95); mapPower 8
				// gives 2.
				int depthFactor = (int)Mathf.Pow(1.1f,mapPower);
				
				float minmon = 0;
				float maxmon = 0;
				float inAS = 0;
				float inAD = 0;
				float inAR = 0;
				float inDF = 0;
				float str = 0;
				float dex = 0;
				float vit = 0;
				// stats is read as key,value pairs. Only the keys at even indices are used here,
				// and unknown keys add nothing to either sum.
				for(int k=0; k<item.stats.Split(',').Length; k+=2){
					string[] itemSp = item.stats.Split(',');
					float minBa = 0;
					float maxBa = 0;
					var typesX = itemSp[k];
					if(typesX == "ad")
					{
						minBa = 0.5f*depthFactor;
						maxBa = 2f*depthFactor;
						inAD = Random.Range(minBa,maxBa);
					}else if(typesX == "as")
					{
						minBa = 0.1f*depthFactor;
						maxBa = 0.4f*depthFactor;
						inAS = Random.Range(minBa,maxBa);
					}else if(typesX == "ar")
					{
						minBa = 0.1f*depthFactor;
						maxBa = 0.4f*depthFactor;
						inAR = Random.Range(minBa,maxBa);
					}else if(typesX == "df")
					{
						minBa = 0.5f*depthFactor;
						maxBa = 2f*depthFactor;
						inDF = Random.Range(minBa,maxBa);
					}
					minmon += minBa;
					maxmon += maxBa;
				}
				// Places the summed rolls between their summed minimum and maximum as a 0 to 1
				// fraction. For example, a lone "ad" at depthFactor 1 ranges 0.5 to 2, and a roll of 1.25
				// gives 0.5, which is rarity 2.
				divrar = ((inAD+inAS+inAR+inDF)-minmon) / (maxmon-minmon);
				// When stats has no ad, as, ar or df key, both sums are 0 and divrar becomes NaN.
				// Every comparison below is then false, so rare stays 0.
				int rare = 0;
				if(divrar<0.01f) rare = 0;
				else if(divrar < 0.3f) rare = 1;
				else if(divrar < 0.6f) rare = 2;
				else if(divrar < 0.96f) rare = 3;
				else if(divrar < 0.98f) rare = 4;
				else if(divrar >= 0.98f) rare = 5;
				// Rarities 0 and 1 add no attributes. At rarity 2, a roll of 0 to 4 adds one
				// attribute only on 0, 1 or 2, a three in five chance. Rarity 3 always adds one or
				// two, and rarities 4 and 5 add all three.
				switch(rare){
					case 2:
						switch(Random.Range(0,5)){
							case 0:
								// Adds 1 to 3 when depthFactor is 1, because the upper bound is exclusive.
								dex += Random.Range(1*depthFactor,4*depthFactor);
								break;
							case 1:
								vit += Random.Range(1*depthFactor,4*depthFactor);
								break;
							case 2:
								str += Random.Range(1*depthFactor,4*depthFactor);
								break;
						}
						break;
					case 3:
						switch(Random.Range(0,6)){
							case 0:
								dex += Random.Range(1*depthFactor,4*depthFactor);
								break;
							case 1:
								vit += Random.Range(1*depthFactor,4*depthFactor);
								break;
							case 2:
								str += Random.Range(1*depthFactor,4*depthFactor);
								break;
							case 3:
								str += Random.Range(1*depthFactor,4*depthFactor);
								dex += Random.Range(1*depthFactor,4*depthFactor);
								break;
							case 4:
								dex += Random.Range(1*depthFactor,4*depthFactor);
								vit += Random.Range(1*depthFactor,4*depthFactor);
								break;
							case 5:
								str += Random.Range(1*depthFactor,4*depthFactor);
								vit += Random.Range(1*depthFactor,4*depthFactor);
								break;
						}
						break;
					case 4:
					case 5:
						str += Random.Range(1*depthFactor,4*depthFactor);
						dex += Random.Range(1*depthFactor,4*depthFactor);
						vit += Random.Range(1*depthFactor,4*depthFactor);
						break;
				}
				// At depthFactor 1, the integer range for 2001 always gives 1. The float range for
				// 3001 gives 1.1 to 2.2, which the Ceil below turns into 2 or 3.
				switch(i){
					case 2001:
						vit+=Random.Range(1*depthFactor,2*depthFactor);
						break;
					case 3001:
						dex+=Random.Range(1.1f*depthFactor,2.2f*depthFactor);
						break;
				}
				// Rebuilds xStats and drops the "r,1" base; d is mapPower plus one. Attribute
				// bonuses are rounded up, while base rolls are written as raw floats, and the as
				// roll is stored under the key asp.
				item.xStats = "d,"+(mapPower+1)+",r,"+rare;
				if(str>0) item.xStats += ",str,"+Mathf.Ceil(str);
				if(dex>0) item.xStats += ",dex,"+Mathf.Ceil(dex);
				if(vit>0) item.xStats += ",vit,"+Mathf.Ceil(vit);
				if(inAD>0) item.xStats += ",ad,"+inAD;
				if(inAS>0) item.xStats += ",asp,"+inAS;
				if(inAR>0) item.xStats += ",ar,"+inAR;
				if(inDF>0) item.xStats += ",df,"+inDF;
				if(rare == 5) item.name = "Ultimate "+item.name;
				if(rare == 0) item.name = "Worst "+item.name;
		}
		// Artefacts keep the "r,1" base and append one bonus. Ids other than 4000 to 4002 and 4004
		// get none.
		if(i>=4000 && i<5000){
			int depthFactor = (int)Mathf.Pow(1.1f,mapPower);
			switch(i){
				case 4000:
					item.xStats += ",str,"+Mathf.Ceil(Random.Range(3*depthFactor,6*depthFactor));
					break;
				case 4001:
					item.xStats += ",vit,"+Mathf.Ceil(Random.Range(3*depthFactor,6*depthFactor));
					break;
				case 4002:
					item.xStats += ",dex,"+Mathf.Ceil(Random.Range(3*depthFactor,6*depthFactor));
				break;
				case 4004:
					// Only values 6 to 9 out of 0 to 9 pass, a four in ten chance. At depthFactor
					// 1 the bonus is always 2.
					if(UnityEngine.Random.Range(0,10)>5)
						item.xStats += ",vit,"+Mathf.Ceil(Random.Range(2*depthFactor,3*depthFactor));
				break;
			}
		}
		return item;
	}
	void Main () {
	}
}
