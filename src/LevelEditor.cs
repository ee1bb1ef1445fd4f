/*
 * Lays a grid of translucent, clickable cells over one of two grounds, lets the mouse place or
 * erase prefab tiles on those cells, and turns the placed tiles into JSON or rebuilds them from
 * it. toggleGround picks the ground, sizes the grid from the ground's bounds and calls createTile.
 * The list field holds every cell, and each cell's TileInfo keeps its Tile record and its spawned
 * prefab. Update raycasts while Fire1 is held to paint the selected button's type. saveLevel and
 * createTilesFromList match tiles by the cells' x and y; save copies to the clipboard and load
 * reads the IMGUI text field.
 */
using UnityEngine;
using MiniJSON;
using System.Collections.Generic;

public class LevelEditor : MonoBehaviour {
	
	/// <summary>
	/// Layer 2 is Unity's Ignore Raycast layer, which the default raycast mask skips, so placed
	/// prefabs are moved here and the raycast in Update keeps hitting the cell underneath them.
	/// </summary>
	private const int IGNORE_RAYCAST_LAYER = 2;
	
	public GameObject tilesParent;
	public GameObject islandParent;
	public GameObject parkingParent;
	public GameObject islandGround;
	public GameObject parkingGround;
	
	private GameObject groundGO;
	
	private int currentAngle;
	
	private TileButton selectedTileButton;
	
	private float tileDistance = 1;
	
	public float speed;
	
	/// <summary>
	/// Every grid cell made by createTile, in row-major order; it is cleared and refilled each time
	/// the grid is rebuilt.
	/// </summary>
	List<GameObject> list = new List<GameObject>();

	/// <summary>
	/// Tint for empty cells: white at 20% alpha.
	/// </summary>
	Color color = new Color(1f, 1f, 1f, 0.2f);
	Color red = new Color(1f, 0f, 0f, 0.2f);
	Color solid = new Color(1f, 1f, 1f, 1f);
	
	/// <summary>
	/// Identity rotation, used as the spawn rotation for grid cells.
	/// </summary>
	Quaternion q = Quaternion.identity;
	
	/// <summary>
	/// Grid size in cells, taken from the ground's bounds in toggleGround.
	/// </summary>
	int col = 1;
	int row = 1;
	
	private float minFov = 1f;
    private float maxFov = 45f;
    private float sensitivity = 10f;
	
	string stringToEdit = string.Empty;
	
	bool toggleLayer;
	bool created;
	
	public bool menuMode;
	
	public UIInput inputSave;
	
	public GameObject panelSave;
	
	public UILabel lblResult;
	
	/// <summary>
	/// groundGO starts null, so the first call from Start picks the parking ground. Rebuilding the
	/// grid also removes all placed tiles through resetTiles, and the new cells start hidden.
	/// </summary>
	private void toggleGround()
	{
		if(groundGO==parkingGround)
		{
			islandParent.SetActive(true);
			parkingParent.SetActive(false);
			groundGO = islandGround;
		}
		else
		{
			parkingParent.SetActive(true);
			islandParent.SetActive(false);
			groundGO = parkingGround;
		}
		
		// A ground 10.7 by 6.2 units across gives 10 columns and 6 rows.
		col = Mathf.FloorToInt(groundGO.renderer.bounds.size.x);
		row = Mathf.FloorToInt(groundGO.renderer.bounds.size.z);
		created = createTile();
		setLayetVisibility(false);
	}
	private void Start() 
	{
		toggleGround();
	}
	
	/// <summary>
	/// Only cells whose type is non-empty are written, each as its Tile dictionary, so the result
	/// is a JSON array of placed tiles; an empty grid gives an empty array.
	/// </summary>
	public string saveLevel()
	{
		List<Dictionary<string, object>> savedTiles = new List<Dictionary<string, object>>();
		
		foreach(GameObject go in list)
		{
			TileInfo info = (TileInfo)go.GetComponent("TileInfo");
			
			if(info.tile.type!=null && info.tile.type.Length>0)
			{
				savedTiles.Add(info.tile.ToDictionary());
			}
		}
		
		return Json.Serialize(savedTiles);
	}
	
	public void setLayetVisibility(bool visible)
	{
		foreach(GameObject go in list)
		{
			go.renderer.enabled = visible;
		}
	}
	
	/// <summary>
	/// Linear search; an unknown type leaves nothing selected, so clicks in Update then place
	/// nothing.
	/// </summary>
	public void setSelectedTileButton(string type)
	{
		selectedTileButton = null;
		foreach(TileButton tb in TileUtil.tileButtons)
		{
			if(tb.type.Equals(type))
			{
				selectedTileButton = tb;
				break;
			}
		}
	}
	
	/// <summary>
	/// Each existing cell takes the first loaded tile with the same x and y; cells with no match
	/// stay empty. A stored rotation r of 0 or more overrides the random angle.
	/// </summary>
	public void createTilesFromList(List<Tile> tiles)
	{
		foreach(GameObject go in list)
		{
			TileInfo info = (TileInfo)go.GetComponent("TileInfo");
			
			Tile target = tiles.Find(
				delegate (Tile t) {return t.x==info.tile.x && t.y==info.tile.y;});
			
			if(target!=null)
			{
				Vector3 pos = go.transform.position;
				// Raises the prefab to the cell's top face by half the cell height.
				pos.y += go.renderer.bounds.size.y/2;
				
				int angle = 0;
				// A type with no matching TileButton returns null here and gets no random angle.
				TileButton tb = getTileButtonByType(target.type);
				if(tb!=null && tb.randomPos)
				{
					int i = Random.Range(0, 4);
					angle = 90*i;
				}
				
				if(target.r>-1)
				{
					angle=target.r;
				}
				Quaternion q = Quaternion.Euler(0, angle, 0);
				
				info.tileGO = (GameObject)Instantiate(Resources.Load(target.type), pos, q);
				Util.MoveToLayer(info.tileGO.transform, IGNORE_RAYCAST_LAYER);
				
				info.tile.type = target.type;
				info.tile.r = target.r;
			}
		}
	}
	
	/// <summary>
	/// Clears placed prefabs and old cells first, then lays row*col cells tileDistance apart. A
	/// ground 10 units wide gives startX at the parent's x minus 4, so the columns run from −4 to
	/// +5. Each cell's x holds the row index j and its y the column index i.
	/// </summary>
	public bool createTile()
	{
		resetTiles();
		Util.DestroyChildren(tilesParent.transform);
		
		list.Clear();
		
		float startY=0;
		
		float startX = groundGO.transform.parent.position.x - (groundGO.renderer.bounds.size.x-2)/2;
		float startZ = groundGO.transform.parent.position.z - (groundGO.renderer.bounds.size.z-2)/2;
		
		for(int j=0;j<row;j++)
		{
			for(int i=0;i<col;i++)
			{
				Vector3 pos = new Vector3(startX + i*tileDistance, startY, startZ + j*tileDistance);
				GameObject go = (GameObject)Instantiate(Resources.Load("Tile"), pos, q);
	
				go.transform.parent = tilesParent.transform;
				
				go.renderer.material.color = color;
				
				BoxCollider bc = go.GetComponent<BoxCollider>();
				if(bc)
				{
					bc.enabled=true;
				}
				
				TileInfo info = go.GetComponent<TileInfo>();
				info.tile = new Tile();
				
				info.tile.x = j;
				info.tile.y = i;
				
				list.Add(go);
			}
		}
		
		return true;
	}
	
	public void resetTiles()
	{
		foreach(GameObject tgo in list)
		{
			TileInfo info = (TileInfo)tgo.GetComponent("TileInfo");
			info.tile.type = null;
			DestroyObject(info.tileGO);
		}
	}
	
	/// <summary>
	/// Equals is called on type, so a null type throws; it returns null when no button matches.
	/// </summary>
	public TileButton getTileButtonByType(string type)
	{
		foreach(TileButton tb in TileUtil.tileButtons)
		{
			if(type.Equals(tb.type))
			{
				return tb;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Runs every frame the button is held, not only on press, and skips when in menu mode or when
	/// an NGUI widget is under the mouse. The Eraser type removes a prefab; any other type fills
	/// only empty cells, so dragging paints without stacking tiles.
	/// </summary>
	private void Update() 
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Debug.DrawRay(ray.origin, ray.direction*10, Color.cyan);
		
		if(Input.GetButton("Fire1") && !menuMode && !UICamera.hoveredObject)
		{	
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{
				Debug.DrawRay(ray.origin, ray.direction*hit.distance, Color.red);
				//the ray rendering doesn't show on renderer but in scene       
				if (selectedTileButton!=null) 
				{					
					GameObject item = hit.transform.gameObject;
					Debug.Log("item:" + item);
					// Turns this editor object toward the hit object.
					Quaternion q = Quaternion.LookRotation(hit.transform.position - transform.position);
            		transform.rotation = q;
					TileInfo info =(TileInfo)item.GetComponent("TileInfo");
					if(info!=null)
					{
						Debug.Log("info:" + info);
						if("Eraser".Equals(selectedTileButton.type))
						{
							if(info.tileGO!=null)
							{
								DestroyObject(info.tileGO);
								info.tile.type = null;
							}
						}
						else if(info.tileGO==null)
						{	
							Vector3 pos = item.transform.position;
							
							pos.y += item.renderer.bounds.size.y/2;
							
							int angle = 0;
							
							if(selectedTileButton.randomPos)
							{
								int i = Random.Range(0, 4);
								angle = 90*i;
							}
							
							// The Tir type ignores the random angle and uses currentAngle in 90
							// degree steps, saving it in r; for other types r is left as it was.
							if("Tir".Equals(selectedTileButton.type))
							{
								angle = currentAngle*90;
								info.tile.r = angle;
							}
							Quaternion q1 = Quaternion.Euler(0, angle, 0);
							
							info.tileGO = (GameObject)Instantiate(Resources.Load(selectedTileButton.type), pos, q1);
							Util.MoveToLayer(info.tileGO.transform, IGNORE_RAYCAST_LAYER);
							
							info.tile.type = selectedTileButton.type;
						}
					}
				}                  
			}
		}      
		updateZoom();
    }
	
	/// <summary>
	/// Scrolling up narrows the field of view; one scroll unit at sensitivity 10 changes it by 10
	/// degrees, kept within 1 to 45.
	/// </summary>
	public void updateZoom()
	{
		float fov = Camera.main.fieldOfView;
        fov -= Input.GetAxis("Mouse ScrollWheel") * sensitivity;
		
		fov = Mathf.Clamp(fov, minFov, maxFov);
		
        Camera.main.fieldOfView = fov;
	}
	
	public void changeCameraX(float x)
	{
		Vector3 pos = Camera.main.transform.position;
		pos.x = x;
		Camera.main.transform.position = pos;
	}
	
	public void changeCameraZ(float z)
	{
		Vector3 pos = Camera.main.transform.position;
		pos.z = z;
		Camera.main.transform.position = pos;
	}
	
	public void changeCameraRotX(float x)
	{
		Camera.main.transform.rotation = Quaternion.Euler(x, 0, 0);
	}
	
	#region Button Click
	/// <summary>
	/// Every tile button click advances currentAngle through 0, 1, 2, 3 and wraps, so each click on
	/// Tir turns the next Tir placement a further 90 degrees.
	/// </summary>
	public void btnTileClick(string parameter)
	{
		currentAngle++;
		currentAngle = currentAngle%4;
		
		setSelectedTileButton(parameter);
	}
	
	public void btnResetClick()
	{
		resetTiles();
	}
	
	public void btnBackClick()
	{
		Application.LoadLevel("main-menu-ngui");
	}
	
	public void btnMapClick()
	{
		toggleGround();
	}
	
	/// <summary>
	/// Shows the JSON in the save input's label and copies it to the system clipboard through a
	/// TextEditor selection.
	/// </summary>
	public void btnSaveClick()
	{
		lblResult.text = string.Empty;
		
		string serialized = saveLevel();

		inputSave.label.text = serialized;
		
		TextEditor te = new TextEditor();
		te.content = new GUIContent(serialized);
		te.SelectAll();
		te.Copy();
		lblResult.color = Color.green;
		lblResult.text = "Saved to clipboard.";
	}
	
	/// <summary>
	/// Parses the IMGUI text field; a non-empty result clears placed tiles and rebuilds them on the
	/// current grid, while anything else shows an error and leaves the grid untouched.
	/// </summary>
	public void btnLoadClick()
	{
		lblResult.text = string.Empty;
		
		string data = stringToEdit;
		
		List<Tile> tiles = Util.getTileFromString(data);
		if(tiles!=null && tiles.Count>0)
		{
			resetTiles();
			createTilesFromList(tiles);
			
			lblResult.color = Color.green;
			lblResult.text = "Level loaded.";
		}
		else
		{
			lblResult.color = Color.red;
			lblResult.text = "Invalid level data!";
		}
	}
	
	void OnGUI()
	{
		int h = Screen.height-50;
		// IMGUI field 50 pixels above the bottom edge, the load input.
		stringToEdit = GUI.TextField(new Rect(120, h, 200, 20), stringToEdit);
	}
	#endregion
}
