/*
 * Holds equipment uuid strings, which BackupEquip fills for each heraldry key.
 */
using System.Collections.Generic;

namespace App.Babies{
public class HeraldryState{
	
	public List<string> list_uuid = new List<string>();
}}
