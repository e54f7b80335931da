/*
 * Starts a coroutine on the MLFramework instance only while IsTest is true; otherwise the routine
 * is not started and null is returned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MainLogic {
	public class MLTest {
		public MLTest () {
		}
		
		public	static	bool			IsTest = false;
		
		public	static	Coroutine		StartCoroutine (IEnumerator routine)
		{
			if (IsTest) {
				return MainLogic.MLFramework.GetInstance().StartCoroutine (routine);
			} else {
				return null;
			}
		}
	}
}
