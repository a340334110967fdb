/*
 * Maps a slot type code to a mask description: createMask returns ClassicMask for 7,
 * SantaClassicMask for 75 and DiamondClassicMask for 83. Any other code gives null, so callers
 * must check the result. Each mask supplies three resource paths (main mask, slot panel and other
 * mask) and a setMaterial hook. The Santa variant differs from the classic one only in its main
 * mask path, and only the diamond variant does any work in setMaterial.
 */
using UnityEngine;

public class ClassMaskFactory
{
	public ClassMaskFactory ()
	{
		
	}

	public IClassicMask createMask(int slot_type)
	{
		IClassicMask obj = null;
		switch(slot_type)
		{
		case 7:
			 obj = new ClassicMask();
			break;
		case 75:
			 obj = new SantaClassicMask();
			break;
		case 83:
			 obj = new DiamondClassicMask();
			break;
		default:
				break;
		}
		return obj;
	}
}
public class ClassicMask : IClassicMask
{
	public ClassicMask()
	{}

	public virtual string getPathMainMask()
	{
		string path = "_prefab/sm2/inGame/main_classic_mask";
		return path;
	}
	public virtual string getSlotGameName()
	{
		string path = "_prefab/sm2/inGame/panel_slot_kind_1";
		return path;
	}
	public virtual string getPathOtherMask()
	{
		string path = "_prefab/sm2/inGame/other_classic_mask";
		return path;
	}

	public virtual void setMaterial(GameObject target, GameObject other, GameObject go)
	{
	}
}
public class DiamondClassicMask : IClassicMask
{
	public DiamondClassicMask()
	{}
	
	public virtual string getPathMainMask()
	{
		string path = "_prefab/sm2/inGame/main_diamodclassic_mask";
		return path;
	}
	public virtual string getSlotGameName()
	{
		string path = "_prefab/sm2/inGame/panel_slot_kind_3";
		return path;
	}
	public virtual string getPathOtherMask()
	{
		string path = "_prefab/sm2/inGame/other_diamodclassic_mask";
		return path;
	}
	
	/// <summary>
	/// Reads the shared material of go's MeshRenderer and assigns that one Material to every
	/// MeshRenderer under target. It does the same under the direct child of other that carries the
	/// name Unity gives an instantiated copy of the getPathOtherMask prefab, so that copy must
	/// already sit under other. If go has no MeshRenderer, no material changes.
	/// </summary>
	public virtual void setMaterial(GameObject target, GameObject other, GameObject go)
	{
		MeshRenderer[] mesh_target 	= target.GetComponentsInChildren<MeshRenderer>(); 
		MeshRenderer[] mesh_another = other.transform.Find("other_diamodclassic_mask(Clone)").GetComponentsInChildren<MeshRenderer>();

		Renderer rend = go.GetComponent<MeshRenderer>();
		if(rend==null) return;
		Material mat = rend.sharedMaterial;

		for (int i=0;i<mesh_target.Length;++i)
		{
			mesh_target[i].material = mat;
		}
		
		for (int i=0;i<mesh_another.Length;++i)
		{
			mesh_another[i].material = mat;
		}
	}
}
public class SantaClassicMask : IClassicMask
{
	public SantaClassicMask()
	{}
	
	public virtual string getPathMainMask()
	{
		string path = "_prefab/sm2/inGame/main_santaclassic_mask";
		return path;
	}
	public virtual string getSlotGameName()
	{
		string path = "_prefab/sm2/inGame/panel_slot_kind_1";
		return path;
	}
	public virtual string getPathOtherMask()
	{
		string path = "_prefab/sm2/inGame/other_classic_mask";
		return path;
	}
	
	public virtual void setMaterial(GameObject target, GameObject other, GameObject go)
	{
	}
}
