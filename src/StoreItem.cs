/*
 * Holds inspector-assigned references and text for one store entry: item identifier, labels, buy
 * button, currency display, badge objects and texture.
 */
using UnityEngine;

public class StoreItem : MonoBehaviour
{
	public string itemID;
	public UILabel titleLabel;
	public UILabel priceLabel;
	public UILabel infoLabel;
	public MenuButton buyButton;
	public GameObject currencyDisplayGo;
	public UILabel titleLabel2;
	public UISprite currencySprite;
	public UITable extraTitleSprite;
	
	public GameObject	PopularGo;
	public GameObject	BestValueGo;
	
	public UITexture texture;
	public string Description;
	public string title;

	private void Start()
	{
	}
	
	
}
