// Stand-in for the Valribex framework's base controller, which no registry serves.
using Microsoft.AspNetCore.Mvc;

namespace Valribex.Api.Framework.Controller
{
    public abstract class BaseController : ControllerBase
    {
        protected IActionResult ValidationResult { get; private set; }

        protected bool ValidateInput( object input )
        {
            if ( input != null && ModelState.IsValid )
            {
                return true;
            }

            ValidationResult = BadRequest( ModelState );
            return false;
        }
    }
}
