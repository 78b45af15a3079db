/*
 * Applies a serialized sorting layer name and order to every Renderer on this object, in the
 * editor as well as at runtime. Awake and OnValidate both push the fields through the property
 * setters, so inspector edits take effect at once.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Renderer))]
public class SortingLayer : MonoBehaviour
{
	[SerializeField]
	[SortingLayerAttribute]
	private string layerName = "Default";
	[SerializeField]
	private int orderInLayer;
	
	Renderer _renderer;
	
	void Awake ()
	{
		this.LayerName = layerName;
		this.OrderInLayer = orderInLayer;
	}
	
	private void OnValidate()
	{
		this.LayerName = layerName;
		this.OrderInLayer = orderInLayer;
	}
	
	public string LayerName
	{
		get { return layerName; }
		set
		{
			layerName = value;
			// GetComponents returns every Renderer on the object, so each one gets the same layer,
			// not just the first.
			var renderer = GetComponents<Renderer>();
			foreach (var element in renderer)
			{
				element.sortingLayerName = layerName;
			}
		}
	}
	
	public int OrderInLayer
	{
		get { return orderInLayer; }
		set 
		{ 
			orderInLayer = value; 
			var renderer = GetComponents<Renderer>();
			foreach (var element in renderer)
			{
				element.sortingOrder = orderInLayer;
			}
		}
	}
	
}

class SortingLayerAttribute : PropertyAttribute
{
	
}
