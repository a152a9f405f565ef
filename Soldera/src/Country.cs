/*
 * Holds a country's code and name, set through the constructor or copied from a FactionLocation
 * DTO; a null DTO gives a Country whose code and name stay string.Empty.
 */
using Com.NordeVo.Calls.Dto;

public class Country
{
	private string countryCode = string.Empty;
	private string countryName = string.Empty;

	public Country()
	{

	}

	public Country (string i_countryCode, string i_countryName)
	{
		countryCode = i_countryCode;
		countryName = i_countryName;
	}

	public static Country FromDto(FactionLocation i_dto)
	{
		Country country = new Country();
		if(i_dto != null)
		{
			country.countryCode = i_dto.country_code;
			country.countryName = i_dto.country_name;
		}
		return country;
	}

	public string CountryCode
	{
		get { return countryCode; }
	}

	public string CountryName
	{
		get { return countryName; }
	}
}
