/*
 * Holds the product catalogue set in the inspector and answers lookups by list index or by ID.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
public class Publisher : MonoBehaviour
{
	public List<Product> products;
	private Dictionary<string,Product> productDictionary;

	private void Awake() 
	{
		// ToDictionary throws if two products share an ID or an ID is null.
		productDictionary = products.ToDictionary( p => p.ID );
    }

	public List<Product> AllProducts()
	{
		return products;
	}

	public Product GetProduct(int index)
	{
		return products[index];
	}

	public Product GetProduct(string id)
	{
		// Unknown IDs throw KeyNotFoundException.
		return productDictionary[id];
	}
}
