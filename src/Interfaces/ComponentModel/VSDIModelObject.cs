using System;

namespace com.quavanex.alsavel.codegen.Infra.Interfaces.ComponentModel
{
    /// <summary>
    /// Enum of model object type.
    /// </summary>
    public enum VSDModelObjectType
    {
        /// <summary>
        /// Object.
        /// </summary>
        ObjectType,
        /// <summary>
        /// List.
        /// </summary>
        ListType,
        /// <summary>
        /// Scalar.
        /// </summary>
        ScalarType
    }//VSDModelObjectType.

    /// <summary>
    /// VSDIModelObject interface.
    /// </summary>
    public interface VSDIModelObject
    {
        /// <summary>
        /// Gets the type of the model object.
        /// </summary>
        /// <value>
        /// The type of the model object.
        /// </value>
        VSDModelObjectType ModelObjectType { get; }

        /// <summary>
        /// Gets the property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns></returns>
        VSDIModelObject GetProperty(String propertyName);

        /// <summary>
        /// Gets the size of the list.
        /// </summary>
        /// <returns></returns>
        int GetListSize();

        /// <summary>
        /// Gets the list element.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <returns></returns>
        VSDIModelObject GetListElement(int position);

        /// <summary>
        /// Gets the scalar value.
        /// </summary>
        /// <param name="cast">The cast.</param>
        /// <returns></returns>
        string GetScalarValue(string cast);

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <returns></returns>
        object GetValue();
    }//VSDIModelObject.
}//com.quavanex.alsavel.codegen.Infra.Interfaces.ComponentModel.
