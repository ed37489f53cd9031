/*
 * Converts a stored concentration-area string into a combined ConcentrationArea flags value. The
 * string is split on ';' or '|', and each part is matched first exactly against the enum names,
 * then against the names ignoring case, then against a fixed table of older localized names; every
 * match is OR-ed into the result and unmatched parts are ignored.
 */
using System.Text.RegularExpressions;
using ZenlaNia.Citavi.BackOffice;

namespace ZenlaNia.Citavi.DataExchange
{
  public static class TransformerConverter
  {
    /// <summary>
    /// Parses the ConcentrationArea enum. Contains backward compatibiliy id back
    /// then sciences represented one study field.
    /// </summary>
    /// <param name="enumString">The enum string.</param>
    /// <returns></returns>
    internal static ConcentrationArea ParseConcentrationArea(string enumString)
    {
      ConcentrationArea concentrationArea = ConcentrationArea.None;
      // Regex.Split throws for null, while an empty string yields one empty part that matches
      // nothing. Example: "History;Law|physik" splits into three parts: the first two match by
      // name and the third maps to NaturalSciences, giving History|Law|NaturalSciences.
      var concentrationAreas = Regex.Split(enumString, @";|\|");
      foreach (var part in concentrationAreas)
      {
        bool found = false;
        if (System.Enum.IsDefined(typeof(ConcentrationArea), part))
        {
          concentrationArea |= (ConcentrationArea)System.Enum.Parse(typeof(ConcentrationArea), part, true);
          found = true;
        }
        else
        {
          // Lookup for different names in case of changing study fields
          var areas = System.Enum.GetNames(typeof(ConcentrationArea));
          // Catches parts that differ from an enum name only in letter case.
          foreach (var area in areas)
          {
            if (area.Equals(part, System.StringComparison.OrdinalIgnoreCase))
            {
              concentrationArea |= (ConcentrationArea)System.Enum.Parse(typeof(ConcentrationArea), area);
              found = true;
            }
          }
        }

        if (!found)
        {
          // The lowered part must equal a table entry exactly, so surrounding spaces prevent a
          // match; several entries map to the same flag.
          switch (part.ToLower())
          {
            case "allgemein": concentrationArea |= ConcentrationArea.General; break;
            case "angewandte wissenschaften und technik": concentrationArea |= ConcentrationArea.AppliedSciencesAndEngineering; break;
            case "geowissenschaften": concentrationArea |= ConcentrationArea.EarthSciences; break;
            case "geschichte": concentrationArea |= ConcentrationArea.History; break;
            case "gesellschaftswissenschaften und politik": concentrationArea |= ConcentrationArea.SociologyAndPoliticalScience; break;
            case "kunst-, musik- und theaterwissenschaften": concentrationArea |= ConcentrationArea.ArtMusicAndTheatre; break;
            case "mathematik und informatik": concentrationArea |= ConcentrationArea.MathematicsAndComputerScience; break;
            case "medizin, pharmazie und pflegewissenschaften": concentrationArea |= ConcentrationArea.MedicinePharmacyAndNursing; break;
            case "physik":
            case "naturwissenschaften": concentrationArea |= ConcentrationArea.NaturalSciences; break;
            case "pädagogik und psychologie": concentrationArea |= ConcentrationArea.EducationAndPsychology; break;
            case "philosophie": concentrationArea |= ConcentrationArea.Philosophy; break;
            case "recht":
            case "rechtswissenschaft": concentrationArea |= ConcentrationArea.Law; break;
            case "religionswissenschaften": concentrationArea |= ConcentrationArea.Theology; break;
            case "sportwissenschaft": concentrationArea |= ConcentrationArea.SportsScience; break;
            case "sprach- und literaturwissenschaften": concentrationArea |= ConcentrationArea.LanguageAndLiteratureSciences; break;
            case "veterinärmedizin": concentrationArea |= ConcentrationArea.VeterinaryMedicine; break;
            case "wirtschaftswissenschaften": concentrationArea |= ConcentrationArea.Economics; break;
          }
        }
      }
      // None when no part matched anything.
      return concentrationArea;
    }
  }
}
