/*
 * A serializable holder for a material and its counters, with triangle and MoreThan180 counts
 * starting at zero.
 */
using UnityEngine;
using System;



	[Serializable]
	public class MaterialsHolder1
	{
		
		public Material material;
		public int Count;
		//triangles
		public int trisCount;
		public int MoreThan180;


		public MaterialsHolder1()
		{
			this.trisCount = 0;
			this.MoreThan180 = 0;
		}
	}
