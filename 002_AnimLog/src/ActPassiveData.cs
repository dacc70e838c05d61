/*
 * Bundles a status change, a target and a passive type into one serializable record.
 */
using UnityEngine;

[System.Serializable]
public class	ActPassiveData
{
	public	ACT_STATUS_CHANGE	status;
	public	ACT_TGT				tgt;
	public	ACT_PSV_TYPE		type;

	public	ActPassiveData(){}
	public	ActPassiveData( ACT_STATUS_CHANGE _status,ACT_TGT _tgt,ACT_PSV_TYPE _type )
	{
		status	= _status;
		tgt		= _tgt;
		type	= _type;
	}
}
