/*
 * On start, draws a fixed logo layout with the Builder from a start point. It places sili, iron,
 * coal and rare blocks, each followed by a mine call, and lays conv runs with the helper loops.
 * Furn, robo, mill, split, crad and port blocks are placed along the way.
 */
using UnityEngine;

public class LogoLevel : MonoBehaviour
{
	public Builder b;
	
	private void Start()
	{
		int x = -4;
		int y = -10;
		this.b.set(x, y);
		this.b.west().north();
		this.b.sili();
		this.b.mine().south();
		this.b.south();
		this.phor(4);
		this.pvert(2);
		this.b.furn().south();
		this.b.south();
		this.pvert(2);
		this.nhor(2);
		this.b.robo().east();
		this.b.east();
		this.nhor(1);
		this.nvert(2);
		this.phor(1);
		this.pvert(2);
		// The second chain starts from the first start point offset by (4, -4).
		this.b.set(x + 4, y - 4);
		this.b.iron();
		this.b.mine().south();
		this.b.south();
		this.phor(4);
		this.b.west();
		this.b.coal();
		this.b.mine().east();
		this.b.east();
		this.pvert(4);
		this.b.mill().south();
		this.b.south();
		this.pvert(2);
		this.nhor(2);
		this.b.split().east();
		this.b.south();
		this.b.south();
		this.b.east();
		this.b.rare();
		this.b.mine().north();
		this.b.north();
		this.b.west();
		this.nhor(1);
		this.nvert(1);
		this.nhor(3);
		this.nvert(3);
		this.b.crad().east();
		this.b.east();
		this.nhor(1);
		this.b.port().east();
	}

	/// <summary>
	/// Calls west on the Builder steps times; with zero or fewer steps it does nothing.
	/// </summary>
	private void west(int steps)
	{
		for (int i = 0; i < steps; i++)
		{
			this.b.west();
		}
	}

	/// <summary>
	/// Repeats length times: places a conv, calls south on that call's result, then calls south on
	/// the Builder. nvert, phor and nhor follow the same pattern with north, west and east.
	/// </summary>
	private void pvert(int length)
	{
		for (int i = 0; i < length; i++)
		{
			this.b.conv().south();
			this.b.south();
		}
	}

	private void nvert(int length)
	{
		for (int i = 0; i < length; i++)
		{
			this.b.conv().north();
			this.b.north();
		}
	}

	private void phor(int length)
	{
		for (int i = 0; i < length; i++)
		{
			this.b.conv().west();
			this.b.west();
		}
	}

	private void nhor(int length)
	{
		for (int i = 0; i < length; i++)
		{
			this.b.conv().east();
			this.b.east();
		}
	}
}
