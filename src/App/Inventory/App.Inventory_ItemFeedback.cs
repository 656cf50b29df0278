/*
 * Lazily created singleton whose Record method takes an id and has an empty body.
 */
using UnityEngine;

namespace App.Inventory {
	public class ItemFeedback {
		private static ItemFeedback instance;
		
		public static ItemFeedback Instance {
			get {
				if (instance == null) {
					instance = new ItemFeedback();
				}
				return instance;
			}
		}
		public void Record(string id) {
			
		}
	}
}
