using UnityEngine;

namespace I2.Loc
{
	/// <summary>
	/// Simple example of how to modify the translation to insert dynamic game info
	/// </summary>
	public class GlobalParametersExample : RegisterGlobalParameters
	{
		/// <summary>
		/// This is called when the parameters {WINNER} and {NUM PLAYERS} are found in any translation.
		/// Here we are returning a fixed winner name and the number of players in the current session
		/// </summary>
		public override string GetParameterValue(string ParamName)
		{
			// Names match exactly and are case sensitive, and "NUM PLAYERS" includes the space.
			if (ParamName=="WINNER")		return "Morgan";
			if (ParamName=="NUM PLAYERS")	return 5.ToString();
			// Any other parameter name yields null.
			return null;
		}
	}
}
