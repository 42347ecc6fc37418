/*
 * Models a player's manor: its buildings, build-area size and grid status, plus static grid
 * positions for gas geysers, crystal stations, crystal shards and other obstacles. Assigning
 * buildings links each building back to this manor and picks out the command center by its config
 * label. initManorGrid sizes the grid from width and height, so those must be set first. Static
 * helpers map a bottom-left grid position to a crystal station index and a shard index to a world
 * position.
 */
using UnityEngine;

/// <summary>
/// 庄园 
/// </summary>
public class Manor : DataObject {
    //所属玩家
    public Player player { get; set; }

    /// <summary>
    /// 城市布局、外观等信息配置
    /// </summary>
    public ManorConfig config { get; set; }

    /// <summary>
    /// 指定Manor创建规则，使得Manor中的所有内容必须是Building
    /// 修改了原来buildings的get函数， 将command中心的赋值发在这里
    /// </summary>
    public Building[] buildings {
        get {
            return _buildings;
        }
        // The value is iterated directly, so assigning null throws; each building needs a non-null
        // config.
        set {
            _buildings = value;
            foreach(Building b in _buildings){
                b.manor = this;
                // commandCenter ends up as the last building with this label; if none matches, its
                // earlier value is kept.
                if(b.config.getLabel() == "BC_COMMAND_CENTER"){
                    commandCenter = b;
                }
            }
        }
    }
    private Building[] _buildings;
    
    public Building commandCenter;
    
    /// <summary>
    /// 城市建造区域长
    /// </summary>
    public int width { get; set; }
    /// <summary>
    /// 城市建造区域闭
    /// </summary>
    public int height { get; set; }
    /// <summary>
    /// 建造区域格子状态信息
    /// -1 建筑锁住并且没有被建筑占用
    ///  1 直接将 Build[w,h]视为Clear, 格子无装饰/占用等信息
    /// 一旦BuildSystem介入，锁住并已被占用的格子变为-1
    /// </summary>
    public ManorGridStatus[][] buildGrid;

    #region Halftest
    /// <summary>
    /// Fills width and height from the GameConstants grid lengths before building the grid, since
    /// initManorGrid depends on them.
    /// </summary>
    public void initHalfTestData()
    {
        width = GameConstants.MANOR_GRID_LENGTH_X;
        height = GameConstants.MANOR_GRID_LENGTH_Y;
        initManorGrid();
    }

    /// <summary>
    /// Replaces any existing grid with a width-by-height jagged array of OPENED cells; a zero width
    /// gives an empty grid.
    /// </summary>
    public void initManorGrid() {
        this.buildGrid = new ManorGridStatus[this.width][];
        for (int w=0;w<buildGrid.Length; w++){
            this.buildGrid[w] = new ManorGridStatus[this.height];
            for(int h=0;h<buildGrid[w].Length;h++){
                this.buildGrid[w][h] = ManorGridStatus.OPENED;
            }    
        }
    }

    #endregion
    //瓦斯喷口占用的格子（左下角格子坐标偏移）
    public static readonly Vector2[] GAS_GEYSER_GRIDPOS_ARRAY = 
    {
        new Vector2(25, 20),
        new Vector2(12, 8),
        new Vector2(12, 29)
    };
	//晶体集散地占用的格子（左下角格子坐标）
	public static readonly Vector2[] CRYSTAL_STATION_GRIDPOS_ARRAY = 
	{
		new Vector2(28, 17),
		new Vector2(9, 5),
		new Vector2(9, 32)
	};
	//晶体碎片占用的格子（左下角格子坐标）
	public static readonly Vector2[] CRYSTAL_SHARDS_ARRAY =
	{
		new Vector2(31, 14),
		new Vector2(32, 16),
		new Vector2(32, 19),
		new Vector2(31, 21),
		
		new Vector2(5, 5),
		new Vector2(7, 3),
		new Vector2(9, 2),
		new Vector2(12, 2),
		
		new Vector2(7, 36),
		new Vector2(9, 37),
		new Vector2(12, 37),
		new Vector2(13, 35)
	};
    //庄园内其他障碍物
    public static readonly Rect[] OTHER_OBSTACLE_ARRAY =
    {
        new Rect(3, 0, 3, 1),   //热气球
        new Rect(34, 0, 6, 2),  //武馆
        new Rect(39, 2, 1, 3),  //亭子
        new Rect(38, 5, 2, 2),  //石像
        new Rect(37, 11, 3, 3), //雕塑
        new Rect(35, 27, 5, 13),//科研中心
        new Rect(34, 30, 1, 3), //科研中心边上的树
        new Rect(31, 36, 4, 4)  //指挥中心
    };
    /// <summary>
    /// Footprint sizes in grid cells; CRYSTAL_SHARD_SIZE supplies the centre offset in
    /// calCrystalPos.
    /// </summary>
    public static readonly int GAS_GEYSER_SIZE = 3;
	public static readonly int CRYSTAL_STATION_SIZE = 3;
	public static readonly int CRYSTAL_SHARD_SIZE = 2;
	/// <summary>
	/// 根据左下角建造顶点的位置坐标返回晶体集散地在建造区域内的位置索引
	/// </summary>
	/// <returns>The crystal station index by position.</returns>
	/// <param name="bPosX">B position x.</param>
	/// <param name="bPosY">B position y.</param>
	public static int getCrystalStationIndexByPos(int bPosX, int bPosY)
	{
			Vector2 bGridPos = new Vector2(bPosX, bPosY);
			for(int i=0; i<CRYSTAL_STATION_GRIDPOS_ARRAY.Length; ++i)
			{
				Vector2 csGridPos = CRYSTAL_STATION_GRIDPOS_ARRAY[i];
				// Matching uses Vector2 equality on the bottom-left cell, e.g. (9,5) returns 1 and
				// any other position falls through to -1.
				if(bGridPos == csGridPos)
				{
					return i;
				}
			}
			//没有找到则说明该建筑不是晶体集散地
			return -1;
	}
	
	/// <summary>
	/// 根据晶体碎片的索引计算出晶体的位置
	/// </summary>
	/// <returns>The crystal position.</returns>
	/// <param name="crystalId">Crystal identifier.</param>
	public static Vector3 calCrystalPos(int crystalId)
	{
		// An out-of-range index logs and returns Vector3.zero, which callers cannot tell apart
		// from a real origin position.
		if(crystalId >= CRYSTAL_SHARDS_ARRAY.Length || crystalId < 0)
		{
			Debug.Log("invalid index of crystal");
			return Vector3.zero;
		}
		Vector2 gridPos = CRYSTAL_SHARDS_ARRAY[crystalId];
		// Offsets to the footprint centre, then scales to world units: shard 0 at (31,14) gives x
		// = 32 and z = 15 times MANOR_GRID_SIZE, with y fixed at 0.
		float xPos = (gridPos.x + CRYSTAL_SHARD_SIZE/2f) * GameConstants.MANOR_GRID_SIZE;
		float zPos = (gridPos.y + CRYSTAL_SHARD_SIZE/2f) * GameConstants.MANOR_GRID_SIZE;
		return new Vector3(xPos, 0, zPos);
		
	}
}
