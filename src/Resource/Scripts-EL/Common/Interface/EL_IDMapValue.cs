/*
 * Contract for values that expose an ID through GetID, where the ID type must be IComparable.
 */
using System;


	public interface EL_IDMapValue<T_ID> where T_ID : IComparable {
		T_ID GetID();
	}
